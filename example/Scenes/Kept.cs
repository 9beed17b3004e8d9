using UnityEngine;
public static partial class Scenes { public static void Kept() { } [Scene("ZO-Menu")] static void Menu() { } }
