namespace NavXtender
{
    public static class NavXtender
    {
        //the configuration in use, loaded by Program.Main
        public static Config config = new Config();
    }
}
