using System;
using System.Linq;
using UnityEngine;

// The engine's part for the start: the first scene's object with StartGame, which asks for "newmainmenu";
// the stand-in hands that level over, and MainMenuLevel builds its objects.
Host.BuildLevel = level => { if (level == "newmainmenu") MainMenuLevel.Build(); };
new GameObject("StartGame").AddComponent<StartGame>();
Host.Run(0.5f);
Print();

Camera hud = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
Vector3 play = hud.WorldToScreenPoint(GameObject.Find("PlayButton").transform.position);
Console.WriteLine($"Click Play at ({play.x}, {play.y})");
Host.Click(play.x, play.y);
Host.Run(0.5f);
Print();

static void Print()
{
    SceneSwitcher s = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
    GameObject shown = new[] { s.MainMenuScene, s.LevelSelectionScene, s.WeaponSelectionScene, s.MoreScene }.FirstOrDefault(g => g.activeSelf);
    Console.WriteLine($"Level {Host.level}, screen {shown?.name ?? "none"}: cash {Text("text_total_cash")}, unlocked levels {Text("text_total_rank")}");
}

static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
