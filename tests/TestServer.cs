// The server stand-in (stubs/GameServer) in the tests' process: its login HTTP server and team server.
public static class TestServer
{
    public static void Start(string version = "0.0.8")
    {
        Program.Root = TestWorld.Repo;
        Program.Version = version;
        Http.Start();
        Team.Start();
    }

    public static void Stop()
    {
        Http.Stop();
        Team.Stop();
    }
}
