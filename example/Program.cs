// Example host: does the engine's part. It creates the map script, hands it the lobby's variables
// given as name=value arguments, calls Main() and prints what the map set up.
using System;

RMScript map = new RMScript();
foreach (string arg in args)
{
    string[] pair = arg.Split('=', 2);
    map.Variables[pair[0]] = pair.Length > 1 ? pair[1] : "";
}
map.Main();

Console.WriteLine("Status: " + map.StatusText);
foreach (PlacedObject placed in map.Objects)
    Console.WriteLine($"Object {placed.Name}: {placed.Unit} for player {placed.Player} at {placed.X}, {placed.Z}");
foreach (Trigger trigger in map.Triggers)
{
    Console.WriteLine($"Trigger {trigger.ID} {trigger.Name} active={trigger.Active} option={trigger.Option} loop={trigger.Loop} priority={trigger.Priority}");
    Console.WriteLine("  if " + string.Join(", ", trigger.Conditions));
    Console.WriteLine("  do " + string.Join(", ", trigger.Effects));
}
