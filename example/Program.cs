// The start: plays the engine's part. It starts the card database stand-in on loopback, loads the
// scene and runs its frames as the typed commands say.
using System;
using System.Globalization;
using CardDatabase;
using UnityEngine;

CardServer server = new CardServer(CardServer.FreePort());
CardLoader.databaseURL = server.url;
GameScene.Build();
Console.WriteLine("Commands: click NAME, wait SECONDS, show, net off, net on, quit");

string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1] : "";
    if (words[0] == "click")
        Console.WriteLine(GameScene.Click(argument));
    else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
    {
        GameScene.Wait(seconds);
        Console.WriteLine("waited " + argument + " s");
    }
    else if (words[0] == "show")
        Console.Write(GameScene.Show());
    else if (line.Trim() == "net off" || line.Trim() == "net on")
    {
        Application.connectionTakenAway = argument == "off";
        Console.WriteLine("connection " + argument);
    }
    else if (line.Trim() != "")
        Console.WriteLine("unknown command: " + line.Trim());
}
server.Stop();
