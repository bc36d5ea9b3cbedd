// Starts the game: builds the scene, wakes it and runs the frames on the commands typed on
// standard input, until its end or Quit.
using System;
using UnityEngine;

GameScene.Build();
Player.Load();
Player.Run(Console.In);
