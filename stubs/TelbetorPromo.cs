// Stand-in for the Telbetor cross-promotion plug-in: prints instead of removing its square.
using UnityEngine;

public static class TelbetorPromo
{
    public static void RemoveTelbetorSquare()
    {
        Debug.Log("[ad] Telbetor square removed");
    }
}
