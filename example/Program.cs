// The example: the host starts the game's first scene and plays it, printing what happened.
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Boot();
        Scenes.Load("Start_Main");
    }
}
