/*
 * Tests the localization wrapper over I2 Localization: keys with placeholder keys, the texts for
 * missing keys and empty translations, and per-language sound clips. It also covers the I2 helper
 * components that switch language, rewrite a translation parameter or keep one coroutine host.
 */
using Braravex.Unity.Engine.Audio;
using Braravex.Unity.Engine.Localization;
using I2.Loc;
using UnityEngine;
using Xunit;

public class LocalizationTests
{
	[Fact]
	public void KeysTranslateWithPlaceholdersAndNameWhatIsMissing()
	{
		Simulator.Reset();
		LocalizationManager.SetTerm("TEST_GREETING", " Hello {0} ", "Hallo {0}");
		LocalizationManager.SetTerm("TEST_EMPTY", "", "");
		LocalizationKey greeting = new LocalizationKey("TEST_GREETING", new LocalizationKey[] { "APP_TITLE" });
		LocalizationKey.SetLanguage("xx");
		// The unknown language xx falls back to English, as the Lan: en in the missing-key texts
		// shows. The translation is trimmed, and its placeholder shows APP_TITLE.
		Assert.Equal("Hello APP_TITLE", greeting.GetTranslation());
		Assert.Equal("MISSING_KEY (Key: TEST_NONE, Lan: en)", new LocalizationKey("TEST_NONE").GetTranslation());
		Assert.Equal("MISSING_TRANSLATION (Key: TEST_EMPTY, Lan: en)", new LocalizationKey("TEST_EMPTY").GetTranslation());
		SoundClip english, again, german;
		Assert.True(greeting.TryGetSoundClip(out english));
		Assert.True(greeting.TryGetSoundClip(out again));

		LocalizationKey.SetLanguage("de");
		Assert.Equal("Hallo APP_TITLE", greeting.GetTranslation());
		greeting.TryGetSoundClip(out german);
		LocalizationKey.SetLanguage("en");
		// Asking twice in one language returns the same clip object, named by language, underscore
		// and key.
		Assert.Same(english, again);
		Assert.Equal("en_TEST_GREETING", english.Clip.name);
		Assert.Equal("de_TEST_GREETING", german.Clip.name);
	}

	[Fact]
	public void I2HelpersSwitchLanguagesAndForwardMessages()
	{
		Simulator.Reset();
		GameObject flag = new GameObject("BtnGerman");
		SimpleButton button = flag.AddComponent<SimpleButton>();
		dfSetLanguage setter = flag.AddComponent<dfSetLanguage>();
		setter.Language = "German";
		tk2dChangeLanguage changer = flag.AddComponent<tk2dChangeLanguage>();
		changer.SetLanguage_French();
		Assert.Equal("English", LocalizationManager.CurrentLanguage);
		button.OnMouseUp();
		Assert.Equal("German", LocalizationManager.CurrentLanguage);
		new EventCallback { Target = changer, MethodName = "SetLanguage_English" }.Execute(flag);
		Assert.Equal("English", LocalizationManager.CurrentLanguage);
		setter.Language = "Klingon";
		button.OnMouseUp();
		// An unknown language name leaves English in place.
		Assert.Equal("English", LocalizationManager.CurrentLanguage);
		flag.AddComponent<ToggleLanguage>();
		// The toggle alternates the two languages over time, so the two waits see one switch each.
		Program.Wait(3.5f);
		Assert.Equal("German", LocalizationManager.CurrentLanguage);
		Program.Wait(3);
		Assert.Equal("English", LocalizationManager.CurrentLanguage);

		LocalizationManager.SetTerm("Color/Red", "red", "rot");
		Localize.MainTranslation = "Your colour: {PLAYER_COLOR}";
		flag.AddComponent<CallbackNotification>().OnModifyLocalization();
		// The callback fills the {PLAYER_COLOR} parameter with the English term Color/Red.
		Assert.Equal("Your colour: red", Localize.MainTranslation);

		CoroutineManager manager = CoroutineManager.pInstance;
		Assert.Same(manager, CoroutineManager.pInstance);
		Assert.Equal(HideFlags.HideAndDontSave, manager.gameObject.hideFlags);
		Object.Destroy(manager.gameObject);
		// Destroying the hidden singleton's object makes the next pInstance create a new one.
		Assert.True(CoroutineManager.pInstance != null && CoroutineManager.pInstance != manager);
	}
}
