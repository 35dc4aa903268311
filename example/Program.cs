// The engine's part for one level: builds its objects, then runs frames and reads one command a
// line from standard input until it ends.
using System;
using UnityEngine;

// Every frame lasts a fixed sixtieth of a second, and the wait command converts seconds to frames
// with this value.
const float frameTime = 1f / 60;
// The level number comes from the first argument and is 1 when none is given; an argument that is
// not a number throws.
Level level = Level.Build(args.Length > 0 ? int.Parse(args[0]) : 1);
// One frame before the first print runs every Start, so the first output shows the level's opening
// state.
Engine.Frame(frameTime);
Print();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    int frames = 1;
    switch (words[0])
    {
        case "click": Engine.PressMouseButton(0); break;
        case "right": Engine.PressMouseButton(1); break;
        case "move": Engine.MoveMouse(float.Parse(words[1]), float.Parse(words[2])); break;
        case "fertilizer": level.fertilizerButton.onClick.Invoke(); break;
        // Seconds round to whole frames: "wait 0.5" gives 0.5 × 60 = 30 frames.
        case "wait": frames = (int)Math.Round(float.Parse(words[1]) / frameTime); break;
        // An unknown command prints an error but runs no frame and no state line.
        default: Console.WriteLine("unknown command: " + line); continue;
    }
    // Queued input is seen only by the first of these frames, since each frame clears the pressed
    // buttons.
    for (int i = 0; i < frames; i++) Engine.Frame(frameTime);
    Print();
}

void Print()
{
    SpeechBubble bubble = level.crazyDave.speechBubble;
    string dave = bubble.gameObject.activeSelf ? bubble.GetComponent<TMPro.TextMeshPro>().text : "-";
    string fertilizer = level.fertilizer.gameObject.activeSelf ? "held at " + level.fertilizer.transform.position : "not held";
    Console.WriteLine($"dave: {dave} | card choosing: {(level.chooseCardPanel.activeSelf ? "shown" : "hidden")} | " +
        $"fertilizer: {fertilizer} | cursor: {(Cursor.visible ? "shown" : "hidden")} | " +
        $"label: {level.label.GetComponent<RectTransform>().anchoredPosition}");
}
