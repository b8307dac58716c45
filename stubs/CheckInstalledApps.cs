// Stand-in for the iOS installed-apps plug-in: a device with no Facebook app.
public static class CheckInstalledApps
{
    // 1 when installed, as the plug-in answers.
    public static int FBAppInstalled()
    {
        return 0;
    }
}
