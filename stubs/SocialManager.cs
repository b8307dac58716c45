// Stand-in for the sign-in service: there is none, so neither event ever fires.
using System;

public static class SocialManager
{
    public static Action OnSignIn;
    public static Action OnSignOut;
}
