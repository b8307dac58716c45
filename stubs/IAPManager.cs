// Stand-in for the in-app purchase store: every purchase comes back unpaid.
using UnityEngine;

public class IAPManager
{
    public static readonly IAPManager Instance = new IAPManager();

    // Grants nothing: no-ads stays unowned.
    public void BuyPremium()
    {
        Debug.Log("[store] premium: not paid");
    }

    // Premium brings no ads; the stand-in never has it.
    public bool OwnsPremium()
    {
        return false;
    }
}
