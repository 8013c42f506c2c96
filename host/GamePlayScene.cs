namespace PlayerHost
{
    public static class GamePlayScene
    {
        public static void Build()
        {
        }
    }
}
