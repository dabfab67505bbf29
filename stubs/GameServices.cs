// Stand-in for the game-services plug-in (sign-in and leaderboards): prints one line for each call.
using System;

public class GameServices
{
    public static GameServices Instance = new GameServices();

    private bool loggedIn;

    public void LogIn()
    {
        loggedIn = true;
        Console.WriteLine("GameServices: signed in");
    }

    public bool IsLoggedIn()
    {
        return loggedIn;
    }

    public void ShowLeaderboadsUI()
    {
        Console.WriteLine(loggedIn ? "GameServices: leaderboards shown" : "GameServices: not signed in");
    }
}
