/*
 * Builds the game's menu screens as WEMenuScreen objects made of titled items, each carrying a
 * Callable that runs when the item is chosen. Navigation happens inside those callbacks: submenu
 * items pass a newly built screen to WEMenuControl.stack, Back and Close call unstack, and Explore
 * calls clear. Settings screens use WEMenuSelectableItem, which pairs a setter action with a
 * second lambda that reads the current value back. Every getter builds new objects on each call,
 * and a submenu is built only when its item's callback runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;



public class Menu {

	/// <summary>
	/// The submenus are built inside the callbacks, so getMainMenu and getMoreMenu run only when
	/// their item is chosen, not when this screen is built.
	/// </summary>
	public static WEMenuScreen getStartMenu() {

		WEMenuScreen menu = new WEMenuScreen(
			new WEMenuTitle("Welcome", "Welcome to Whispering Eons"),
			new WEMenuItem[] {
				new WEMenuItem( "Settings", "Configure viewing mode,\ngraphics quality, ...", new Callable( () => {
					WEMenuControl.stack( getMainMenu() );
				})),
				new WEMenuItem( "Extras", "Want to see more?", new Callable( () => {
					WEMenuControl.stack( getMoreMenu() );
				})),
				new WEMenuItem( "Close", "Close this menu", new Callable( () => {
					WEMenuControl.unstack();
				})),
				new WEMenuItem( "Exit", "Quit the application", new Callable( () => {
					APIGateway.UnityExit();
				}))
			}
		);

		return menu;
	}

	/// <summary>
	/// Besides navigation, this screen can switch to another scene or clear the menu.
	/// </summary>
	public static WEMenuScreen getMoreMenu() {

		WEMenuScreen menu = new WEMenuScreen(
			new WEMenuTitle( "Extras", "Want to see more?"),
			new WEMenuItem[] {
				new WEMenuItem( "Back", "Previous menu", new Callable( () => {
					WEMenuControl.unstack();
				})),
				new WEMenuItem( "Extra scene", "A dialog between Eden & Ryan", new Callable( () => {
					// Sets fader speed 0.2, then starts scene 3 from the fadeIn callback, the same
					// pattern IODoor uses.
					FaderControl.setSpeed(0.2f);
					FaderControl.fadeIn(new Callable(() => {
						APIGateway.UnityStartScene(3);
					}));
				})),
				new WEMenuItem( "Explore", "I have played Alien Apartment.\n(I know how to walk around!)", new Callable( () => {
					// Calls WEMenuControl.clear, unlike the Back items, which call unstack.
					WEMenuControl.clear();
				}))
				,
				new WEMenuItem( "Flick sens.", "Configure flick sensitivity.", new Callable( () => {
					WEMenuControl.stack(getTiltMenu());
				}))
			}
		);

		return menu;

	}

	/// <summary>
	/// A single WEMenuPane holds the whole help text; the &lt;b&gt; tags are rich-text markup, and
	/// the \n breaks set its line layout.
	/// </summary>
	public static WEMenuScreen getHelpMenu() {

		WEMenuScreen menu = new WEMenuScreen(
			new WEMenuTitle("Help", "How to control your player)"),
			new WEMenuItem[] {
				new WEMenuPane("Help", 
					"<b>Interacting</b>\n" +
					"In this demo there are 2 basic actions:\n"+
					"  P-Primary and S-Secondary\n\n" +
					"<b>Cardboard basic</b>\n" +
					"Magnet triggers P\nStaring trigger action S\n\n"+
					"<b>Hands-free (recommended)</b>\n"+
					"  (Your HMD must be head-strapped)\n"+
					"Flick your head\n" +
					"  to the right: P | to the left: S\n" +
					"Flicking needs practicing but becomes\n"+
					"  very easy once you get it.\n" +
					"To begin with tilt your head sligthly (10°)\n"+
					"  and back straight in less than a second.\n\n"+
					"<b>Gamer</b> requires controller\n" +
					"Gamepad: 2-axis and buttons A & B\n"+
					"Keyboard: Arrows.\n" +
					"  Y,U keys for primary,secondary action\n\n" +
					"<b>Extra</b> Other actions can trigger events\n" +
					"  (e.g staring at the zeppelin).")
			}
		);


		return menu;
	}


	/// <summary>
	/// One selectable item per Controller.FLICK_SENS value. Each action stores its value, and each
	/// predicate is true only when the stored sensitivity equals that value, so at most one item
	/// reads as selected.
	/// </summary>
	public static WEMenuScreen getTiltMenu() {

		WEMenuScreen menu = new WEMenuScreen(
			new WEMenuTitle("Flick sensitivity", "Configure flick sensitivity"),
			new WEMenuItem[] {
				new WEMenuItem("Back", "Previous menu", new Callable( () => {
					WEMenuControl.unstack();
				})),
				new WEMenuSelectableItem( Controller.FLICK_SENS.VLOW.ToString(), "5° back angle; fast movement\nExperienced player", new Callable( () => {
					GameSettings.setFlickSensitivity(Controller.FLICK_SENS.VLOW);
				}), () => {
					return GameSettings.getFlickSensitivity().Equals (Controller.FLICK_SENS.VLOW);
				}),
				new WEMenuSelectableItem( Controller.FLICK_SENS.LOW.ToString(), "2° back angle; fast movement\nExperienced player", new Callable( () => {
					GameSettings.setFlickSensitivity(Controller.FLICK_SENS.LOW);
				}), () => {
					return GameSettings.getFlickSensitivity().Equals (Controller.FLICK_SENS.LOW);
				}),
				new WEMenuSelectableItem( Controller.FLICK_SENS.MED.ToString(), "1° back angle\nDefault (untimely events may fire)", new Callable( () => {
					GameSettings.setFlickSensitivity(Controller.FLICK_SENS.MED);
				}), () => {
					return GameSettings.getFlickSensitivity().Equals (Controller.FLICK_SENS.MED);
				}),
				new WEMenuSelectableItem( Controller.FLICK_SENS.HIGH.ToString(), "No back angle; slow movement\n(untimely events will occur)", new Callable( () => {
					GameSettings.setFlickSensitivity(Controller.FLICK_SENS.HIGH);
				}), () => {
					return GameSettings.getFlickSensitivity().Equals (Controller.FLICK_SENS.HIGH);
				})
			}
		);

		return menu;

	}


	/// <summary>
	/// A navigation-only screen: each item stacks a newly built settings submenu, and Back
	/// unstacks.
	/// </summary>
	public static WEMenuScreen getMainMenu() {

		WEMenuScreen menu = new WEMenuScreen(
			new WEMenuTitle("Settings", "Configure viewing mode,\ngraphics quality, ..."),
			new WEMenuItem[] {
				new WEMenuItem("Back", "Previous menu", new Callable( () => {
					WEMenuControl.unstack();
				})),
				new WEMenuItem( "Audio", "Enable/Disable BG Audio", new Callable( () => {
					WEMenuControl.stack (getAudioMenu());
				})),
				new WEMenuItem( "VR Mode", "Enable/Disable stereo view", new Callable( () => {
					WEMenuControl.stack (getVRMenu());
				})),
				new WEMenuItem( "Gfx", "Graphic settings", new Callable( () => {
					WEMenuControl.stack (getQualityMenu());
				}))
			}
		);


		return menu;

	}


	/// <summary>
	/// Standard and Post-FX both write through enableHighQGfx, and their predicates are complements
	/// of isHighGfxQ, so exactly one of them reads as selected.
	/// </summary>
	public static WEMenuScreen getQualityMenu() {

		WEMenuScreen menu = new WEMenuScreen(
			new WEMenuTitle( "Gfx", "Graphic settings"),
			new WEMenuItem[] {
				new WEMenuItem("Back", "Previous menu", new Callable( () => {
					WEMenuControl.unstack();
				})),
				new WEMenuSelectableItem("Standard", "Nexus 4/5 class", new Callable( () => {
					GameSettings.enableHighQGfx(false);
				}), () => {
					return !GameSettings.isHighGfxQ();
				}),
				new WEMenuSelectableItem("Post-FX", "Devices from 2016", new Callable( () => {
					GameSettings.enableHighQGfx(true);
				}), () => {
					return GameSettings.isHighGfxQ();
				}),
				new WEMenuSelectableItem("Dim light", "Enable if display is too bright", new Callable( () => {
					// Toggles by writing the negation of the current state; for example, if the
					// dimmer is enabled, enable(false) is called. The predicate reads the same
					// flag.
					Dimmer.enable ( !Dimmer.isEnabled() );
				}), () => {
					return Dimmer.isEnabled ();
				})
			}
		);

		return menu;

	}

	/// <summary>
	/// Enabled and Disabled set the same flag and have complementary predicates, so they form a
	/// two-way choice.
	/// </summary>
	public static WEMenuScreen getAudioMenu() {

		WEMenuScreen menu = new WEMenuScreen(
			new WEMenuTitle("Music", "Enable/Disable background music"),
			new WEMenuItem[] {
				new WEMenuItem("Back", "Previous menu", new Callable( () => {
					WEMenuControl.unstack();
				})),
				new WEMenuSelectableItem("Enabled", "I want Alien Apartment music!", new Callable( () => {
					GameSettings.setBGMusic(true);
				}), () => {
					return GameSettings.isBGMusicEnabled();
				}),
				new WEMenuSelectableItem("Disabled", "I have my music.", new Callable( () => {
					GameSettings.setBGMusic(false);
				}), () => {
					return !GameSettings.isBGMusicEnabled();
				})
			}
		);

		return menu;

	}

	public static WEMenuScreen getVRMenu() {

		WEMenuScreen menu = new WEMenuScreen(
			new WEMenuTitle("VR Mode", "Enable/Disable stereo view\n, enable drift fix, ..."),
			new WEMenuItem[] {
				new WEMenuItem("Back", "Previous menu", new Callable( () => {
					WEMenuControl.unstack();
				})),
				new WEMenuSelectableItem("Stereo VR", "I have a Google cardboard, Homido, ...", new Callable( () => {
					// The action goes through GameSettings.switchStereo, but the selected state is
					// read back from APIGateway.isCardboardVREnabled.
					GameSettings.switchStereo ();
				}), () => {
					return APIGateway.isCardboardVREnabled();
				}),
				new WEMenuSelectableItem("Fix drift", "Enable if you have troubles\nwith head tracking.", new Callable( () => {
					// Same split as Stereo VR: the toggle goes through GameSettings and the state
					// is read from APIGateway.
					GameSettings.switchFixDrift ();
				}), () => {
					return APIGateway.isCardboardFixDriftEnabled ();
				}),
				new WEMenuSelectableItem("Fix distortion", "Google cardboard API function:\nrenders straight line straight", new Callable( () => {
					// There is no switch method for this setting, so the toggle reads
					// isDistCorrection and calls the opposite setter.
					if (GameSettings.isDistCorrection()) {
						GameSettings.disableDistCorrection();
					} else {
						GameSettings.enableDistCorrection();
					}
				}), () => {
					return GameSettings.isDistCorrection ();
				})
			}
		);

		return menu;

	}

	/// <summary>
	/// The pane text is concatenated once when this method runs, so FPS and the other values are a
	/// snapshot, and calling it again gives fresh numbers. Booleans print as True or False, and the
	/// AA value gets an x suffix; for example, 4 becomes 4x.
	/// </summary>
	public static WEMenuScreen getDebugMenu() {

		WEMenuScreen menu = new WEMenuScreen(
			new WEMenuTitle("DEBUG", System.String.Empty),
			new WEMenuItem[] {
				new WEMenuPane("Debug",
					"<b>Scene</b>: " + APIGateway.UnityLevelName() + 
					"\n\n<b>FPS</b>: " + FPSCalc.fps + 
					"\n\n<b>VR SDK</b>: " + Cardboard.SDK.name + 
					"\n<b>VR mode</b>: " + APIGateway.isCardboardVREnabled () +
					"\n<b>Profile</b>: " + Cardboard.SDK.Profile +
					"\n<b>Distortion correction</b>: " + APIGateway.isCardboardDistCorrectionEnabled() +
					"\n<b>Drift fix</b>: " + APIGateway.isCardboardFixDriftEnabled() +
					"\n\n<b>Post-FX</b>:\n" + CameraEffectBase.getActiveCameraFX() +
					"\n<b>Multisampling AA</b>: " + APIGateway.UnityHardwareAA () + "x"+
					"\n\n<b>Android: </b>: " + GameSettings.isAndroid() +
					"\n\n<b>BG Music</b>: " + GameSettings.isBGMusicEnabled() +
					"\n\n<b>Flick sensitivity</b>: " + GameSettings.getFlickSensitivity () + 
					"\n\n") });

		return menu;

	}

}
