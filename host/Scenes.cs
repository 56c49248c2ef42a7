/*
 * Registers each of the game's scene names with Engine, paired with the MenuScenes, GameScene or
 * LocationScenes method that builds it, after first calling Engine.ClearScenes.
 */
using UnityEngine;

/// <summary>
/// The game's scenes by name in build-index order, as the Unity build settings listed them.
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		Engine.ClearScenes();
		// Preloader is listed first, so in the build-index order the summary names it holds index
		// 0.
		Engine.RegisterScene("Preloader", MenuScenes.Preloader);
		Engine.RegisterScene("MainMenu", MenuScenes.MainMenu);
		Engine.RegisterScene("menuChoosePlayer", MenuScenes.ChoosePlayer);
		Engine.RegisterScene("menuCustomGame", MenuScenes.CustomGame);
		Engine.RegisterScene("menuLevels", MenuScenes.Levels);
		Engine.RegisterScene("menuOptions", MenuScenes.Options);
		Engine.RegisterScene("menuAchievements", MenuScenes.Achievements);
		Engine.RegisterScene("menuHelp", MenuScenes.Help);
		// Scene1 is the only entry built outside the menu and location groups.
		Engine.RegisterScene("Scene1", GameScene.Build);
		Engine.RegisterScene("locationHomestead1", LocationScenes.Homestead);
		Engine.RegisterScene("locationField1", LocationScenes.Field);
		Engine.RegisterScene("locationTown1", LocationScenes.Town);
		Engine.RegisterScene("locationCastleOutside1", LocationScenes.CastleOutside);
		Engine.RegisterScene("locationCastleInside1", LocationScenes.CastleInside);
	}
}
