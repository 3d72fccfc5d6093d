using System;
using System.Collections.Generic;
using LorroMex.Helper;
using LorroMex.PlatformHelper;
using UnityEngine;

// The engine's part: a game's settings in an auto-mask popup window, shown through the stand-in
// for Unity (StandIn), which runs the frames, taps and keys and prints the scene.
bool sound = true;
float volume = 5;
var settings = new FmAutoMaskCollection();
settings.Items.Add(new FmAutoMaskTitleValueData { Title = "Punkte", Value = "120" });
settings.Items.Add(new FmAutoMaskData(EFmAutoMaskType.Separator));
settings.Items.Add(new FmAutoMaskCheckboxData
{
    Title = "Ton",
    Subtitle = "Geräusche beim Spielen",
    ProvideValue = () => sound,
    ValueChanged = value => { sound = value; Console.WriteLine("Ton: " + value); }
});
settings.Items.Add(new FmAutoMaskSliderData
{
    Title = "Lautstärke",
    Min = 0,
    Max = 10,
    NumSteps = 11,
    ProvideValue = () => volume,
    ValueChanged = value => { volume = value; Console.WriteLine("Lautstärke: " + value); },
    ProvideValueDescription = value => string.Format("Stufe {0:f0} von 10", value)
});

FmNguiAutoMaskWindow.Create(false, "Einstellungen", settings, () => Console.WriteLine("OK"));
StandIn.Frames(3);
StandIn.Tap(GameObject.Find("AutoMaskCheckbox"));
StandIn.Frame();
Console.Write(StandIn.Dump());

StandIn.ReleaseKey(KeyCode.Escape);
StandIn.Frame();
Console.WriteLine("-- nach Escape --");
Console.Write(StandIn.Dump());
