using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game and its stand-ins keep their state in statics, so each test starts them afresh, with
/// its own WEB_ROOT.
/// </summary>
public abstract class GameTest
{
	protected GameObject spider;
	protected string web = Directory.CreateTempSubdirectory().FullName;

	protected unsafe GameTest() {
		foreach (Type type in typeof(GameManager).Assembly.GetTypes().Concat(typeof(PlayerLoop).Assembly.GetTypes())) {
			if (type.Name.Contains('<') || type.IsGenericTypeDefinition) {
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!field.IsLiteral && !field.IsInitOnly) {
					field.SetValue(null, null);
				}
			}
			// Reflection doesn't run a type initializer twice; its code pointer does.
			if (type.TypeInitializer != null) {
				((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
			}
		}
		Environment.SetEnvironmentVariable("WEB_ROOT", web);
	}

	/// <summary>
	/// Builds the scene and runs its first frame.
	/// </summary>
	protected void Start() {
		spider = Scene.Build();
		PlayerLoop.Frame();
	}

	protected static bool Drawn(string content) {
		return GUI.record.Any(control => control.content == content);
	}

	/// <summary>
	/// Clicks the control of last frame that shows this picture or text, then draws a frame.
	/// </summary>
	protected static void Click(string content) {
		Rect rect = GUI.record.Last(control => control.content == content).rect;
		PlayerLoop.Click(rect.x + 1, rect.y + 1);
		PlayerLoop.Frame();
	}

	protected static void Key(KeyCode key) {
		PlayerLoop.Press(key);
		PlayerLoop.Frame();
	}

	/// <summary>
	/// From the main menu into a round in that camera view.
	/// </summary>
	protected void Play(string view) {
		Start();
		Click("09_PLAY GAME");
		Click(view);
	}

	protected void Serve(string path, string text) {
		Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(web, path)));
		File.WriteAllText(Path.Combine(web, path), text);
	}
}
