namespace PlayerHost
{
    public static class UpgradeScene
    {
        public static void Build()
        {
        }
    }
}
