// Scenes and prefabs: to be filled.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterStart() { }
}
