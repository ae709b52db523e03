// The start: does Unity's part for Whispering Eons (the scenes in Scenes, the frames and the input
// in Session) and reads the player's commands, one a line, until the input ends or the game quits.
using System;

public static class Program
{
    public static void Main()
    {
        var session = new Session();
        string line;
        while (!session.Quit && (line = Console.ReadLine()) != null)
            session.Run(line);
    }
}
