using System.Collections;
using System.Collections.Generic;
using System.IO;
using Muneris.AppVersionCheck;
using UnityEngine;
using Xunit;

public class ScriptsTests : SceneTest
{
	[Fact]
	public void TeaDecryptsWithItsKeyOnly()
	{
		iTEA tea = new TEA();
		string encrypted = tea.Encrypt("Run 500 meters", "key");
		// Each block is 16 hex digits, so the ciphertext is a whole number of 8-byte blocks.
		Assert.Matches("^([0-9a-f]{16})+$", encrypted);
		Assert.Equal("Run 500 meters", tea.Decrypt(encrypted, "key"));
		Assert.NotEqual("Run 500 meters", tea.Decrypt(encrypted, "other key"));
	}

	/// <summary>
	/// Gives the tweens a material with a black opaque _Color and a _Shininess of 0.5 as their
	/// starting values.
	/// </summary>
	static Material TexturedMaterial(GameObject go)
	{
		Material material = new Material();
		material.SetColor("_Color", new Color(0, 0, 0, 1));
		material.SetFloat("_Shininess", 0.5f);
		go.AddComponent<UITexture>().material = material;
		return material;
	}

	[Fact]
	public void VertexLitTweensFromPresentValuesFrameByFrame()
	{
		GameObject go = new GameObject("Texture");
		Material material = TexturedMaterial(go);
		TweenVertexLit tween = TweenVertexLit.Begin(go, 1f, new Color(1, 1, 1, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1), 0f);
		Time.deltaTime = 0.5f;
		go.SendMessage("Update");
		// With duration 1 and a 0.5 s frame, the tween is halfway. _Color goes from black
		// (0,0,0,1) to white, giving 0.5 gray. _Shininess goes from 0.5 to 0, giving 0.25.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), material.GetColor("_Color"));
		Assert.Equal(new Color(0, 0.5f, 0, 0.5f), material.GetColor("_SpecColor"));
		Assert.Equal(0.25f, material.GetFloat("_Shininess"));
		Assert.True(tween.enabled);
		// A second 0.5 s frame reaches the full duration, so the end values are set and the tween
		// disables itself.
		go.SendMessage("Update");
		Assert.Equal(new Color(0, 0, 1, 1), material.GetColor("_Emission"));
		Assert.Equal(0.1f, material.GetFloat("_Shininess"));
		Assert.False(tween.enabled);
	}

	[Fact]
	public void VertexLitColorWithDurationZeroAppliesAtOnce()
	{
		GameObject go = new GameObject("Texture");
		Material material = TexturedMaterial(go);
		TweenVertexLitColor tween = TweenVertexLitColor.Begin(go, 0f, new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), 2f);
		Assert.Equal(new Color(1, 0, 0, 1), material.GetColor("_Color"));
		Assert.Equal(new Color(0, 1, 0, 1), material.GetColor("_SpecColor"));
		Assert.Equal(1f, material.GetFloat("_Shininess"));
		Assert.False(tween.enabled);
	}

	[Fact]
	public void VertexLitEmissiveRestartsFromWhereItStopped()
	{
		GameObject go = new GameObject("Texture");
		Material material = TexturedMaterial(go);
		Time.deltaTime = 0.5f;
		TweenVertexLitEmissive.Begin(go, 1f, new Color(1, 1, 1, 1));
		go.SendMessage("Update");
		TweenVertexLitEmissive.Begin(go, 2f, new Color(0, 0, 0, 1));
		go.SendMessage("Update");
		// The first tween's 0.5 s frame stops halfway, at (0.5,0.5,0.5,0.5). The second tween
		// starts from there. One 0.5 s frame of its 2 s duration is a quarter, giving
		// 0.5−0.125=0.375 for each colour channel and 0.5+0.125=0.625 for alpha.
		Assert.Equal(new Color(0.375f, 0.375f, 0.375f, 0.625f), material.GetColor("_Emission"));
	}

	static List<string> PlayClips(PlayRepeatedAnimationsMode mode, int count)
	{
		Scene scene = new Scene();
		scene.character.GetComponent<PlayRepeatedAnimations>().mode = mode;
		Animation animation = scene.character.GetComponent<Animation>();
		scene.character.SendMessage("Start");
		// The clip started by Start counts as the first clip played, so the loop runs count−1 more
		// frames.
		List<string> played = new List<string> { animation.clip.name };
		// Each frame outlasts every clip, so each frame starts the next one.
		Time.deltaTime = 1f;
		for (int i = 1; i < count; i++)
		{
			scene.character.SendMessage("Update");
			Assert.True(animation.isPlaying);
			played.Add(animation.clip.name);
		}
		return played;
	}

	[Fact]
	public void RepeatedAnimationsPlayInEachMode()
	{
		Assert.Equal(new[] { "Idle", "Wave", "Jump", "Idle", "Wave" }, PlayClips(PlayRepeatedAnimationsMode.IN_ORDER, 5));

		List<string> random = PlayClips(PlayRepeatedAnimationsMode.RANDOM, 100);
		// Over 100 clips, every clip is expected to appear at least once.
		Assert.Equal(new[] { "Idle", "Jump", "Wave" }, new SortedSet<string>(random));

		List<string> different = PlayClips(PlayRepeatedAnimationsMode.RANDOM_ALWAYS_DIFFERENT_FROM_LAST, 100);
		Assert.Equal(new[] { "Idle", "Jump", "Wave" }, new SortedSet<string>(different));
		for (int i = 1; i < different.Count; i++)
			Assert.NotEqual(different[i - 1], different[i]);
	}

	[Fact]
	public void VersionLabelShowsTheConfiguredVersion()
	{
		Scene scene = new Scene();
		string version = scene.versionLabel.text.Substring(1);
		Assert.StartsWith("v", scene.versionLabel.text);
		Assert.NotEmpty(version);
		// The label text after its "v" prefix must appear as a quoted string in the config copied
		// to the test output folder.
		Assert.Contains("\"" + version + "\"", File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "AppConfig.json")));
	}

	[Fact]
	public void FpsShowsLastAndAverageRates()
	{
		Scene scene = new Scene();
		Time.deltaTime = 0.02f;
		scene.Frame();
		scene.Frame();
		Time.deltaTime = 0.05f;
		scene.Frame();
		string overlay = Console(() => scene.fps.SendMessage("OnGUI"));
		// The last frame took 0.05 s, so its rate is 20. The average of the per-frame rates 50, 50
		// and 20 is 40, which is not the 33.3 given by three frames over 0.09 s.
		Assert.Contains("REAL FPS: 20", overlay);
		Assert.Contains("AVRG FPS: 40", overlay);
	}

	[Fact]
	public void CharactersSortFromLeastToMostUsed()
	{
		PlayerPrefs.SetInt("CharacterUsedBob", 5);
		PlayerPrefs.SetInt("CharacterUsedAnn", 2);
		List<CharacterUsage> usages = new List<CharacterUsage>();
		foreach (string character in new[] { "Bob", "Cat", "Ann" })
			usages.Add(new CharacterUsage { playerCharacter = character });
		usages.Sort();
		// Cat has no stored count and still sorts first, ahead of Ann with 2 and Bob with 5.
		Assert.Equal(new[] { "Cat", "Ann", "Bob" }, usages.ConvertAll(usage => usage.playerCharacter));
	}

	[Fact]
	public void SpeedSettersScaleTheValuesHeldAtAwake()
	{
		GlobalSettings settings = new GameObject("Settings").AddComponent<GlobalSettings>();
		settings.setSpeed(2f);
		settings.setSpeed(3f);
		// After setSpeed(2) then setSpeed(3), the values are three times their Awake values, not
		// six times, so each call scales from the Awake values and not from the current ones.
		Assert.Equal(1.5f * 3, settings.playerSpeedStart, 4);
		Assert.Equal(0.88f / 3, settings.playerJumpTime, 4);
		settings.setSpeedInc(2f);
		Assert.Equal(0.005f, settings.playerSpeedIncrement, 4);

		float changed = 0;
		System.Action<float> onChanged = value => changed = value;
		GlobalSettings.StaminaPerGameChanged += onChanged;
		settings.StaminaPerGame = 45f;
		// The handler is removed before the assert, so the static event keeps no reference that
		// could fire in later tests.
		GlobalSettings.StaminaPerGameChanged -= onChanged;
		Assert.Equal(45f, changed);
	}

	[Fact]
	public void SdkCallbacksAreLoggedAndANewVersionOpensTheStore()
	{
		Scene scene = new Scene();
		MunerisLogCallback callback = new MunerisLogCallback();
		Hashtable args = new Hashtable { { "level", 3 } };
		string console = Console(() => callback.OnEvent("LevelUp", args));
		Assert.Contains("method OnEvent", console);
		// The event name and each argument are written to the scene's log label as JSON-style
		// key/value pairs.
		Assert.Contains("\"(event name)\":\"LevelUp\"", scene.logLabel.text);
		Assert.Contains("\"level\":3", scene.logLabel.text);

		console = Console(() => callback.OnNewVersionAvailable(new NewAppVersion()));
		Assert.Contains("method OnNewVersionAvailable", console);
		Assert.Contains("app store", console);
		Assert.Contains("OnNewVersionAvailable", scene.logLabel.text);
	}
}
