/*
 * Runs the loading screen. On Start it launches a coroutine that releases unused assets, shows a
 * random tip in TipText and waits two seconds. It then loads the scene named by the LevelDatas
 * entry that matches StatePlayer.SelectedLevel. The tip is chosen by index from a fixed switch of
 * 44 strings.
 */
using UnityEngine;
using System.Collections;

public class TransitionManager : MonoBehaviour {

	public TextMesh TipText;
	// Use this for initialization
	void Start () {
		// Because the coroutine is started by its name as a string, the string must exactly match
		// the method name, and the coroutine can then be stopped by that same name.
		StartCoroutine("loadlevel");
	}
	
	IEnumerator loadlevel(){
		// The returned operation is not awaited, so unloading runs alongside the tip display and
		// the two-second wait.
		Resources.UnloadUnusedAssets();
		TipText.text=getTip();
		// WaitForSeconds counts scaled time, so if Time.timeScale were zero this step would never
		// finish.
		yield return new WaitForSeconds(2);
		// If StatePlayer.SelectedLevel is outside the range of PlayerData.LevelDatas, the lookup
		// throws here, after the wait. Loading the new scene replaces the current one, and this
		// object with it.
		Application.LoadLevel(PlayerData.LevelDatas[StatePlayer.SelectedLevel].LevelName);
	}

	string getTip(){
		string ret=string.Empty;

		// With int arguments Random.Range leaves out the upper bound, so tip is 0 to 43, one value
		// per case; any new tip needs this bound raised as well.
		int tip=Random.Range(0,44);
		switch(tip){
		case 0:ret="Upgrade your power up in laboratory";break;
		case 1:ret="Leveling up will give you DNA";break;
		case 2:ret="Use DNA to keep running";break;
		case 3:ret="Gain some extra DNA by completing challenges";break;
		case 4:ret="DNA can be traded for some hefty biogels";break;
		case 5:ret="Pro tips: RUN!";break;
		case 6:ret="World dominion is a noble cause";break;
		case 7:ret="Airdash will help you jump further";break;
		case 8:ret="Dashing before jump will make you jump further";break;
		case 9:ret="Dash (tap the screen) is your constitutional right";break;
		case 10:ret="Bulls will moo if you step on them";break;
		case 11:ret="In ancient time, anvils were douchebags";break;
		case 12:ret="Finish your meal";break;
		// Longer tips add a second line after a \n, so the TextMesh breaks the line at a chosen
		// point.
		case 13:ret="Collect energy drinks (those orange thingies)";
			ret+="\nto charge in super speed";break;
		case 14:ret="Reach around 1500m to complete a level";break;
		case 15:ret="Green hole is actually a black hole that happens to be green";break;
		case 16:ret="Compare your score with your friends in Hall of Fame";break;
		case 17:ret="Everyone loves pizza";break;
		case 18:ret="Biogel is not edible";break;
		case 19:ret="Some characters can be unlocked through challenges";break;
		case 20:ret="Grab some easy money from daily missions";break;
		case 21:ret="No one knows how biogels became an intergalactic currency";break;
		case 22:ret="You are reading a loading tips";break;
		case 23:ret="The Galactic Convention purpose still remains a mystery";break;
		case 24:ret="Watch your step everywhere you go";break;
		case 25:ret="Enter the warp zone to travel distances without obstacles";break;
		case 26:ret="When you're super charged, nothing can get in your way!";break;
		case 27:ret="Collect four green prints (those green paper thingies)";
			ret+="\nto enter the Warp Zone";break;
		case 28:ret="Dynajet has a limited fly height";break;
		case 29:ret="Monster muncher will suck all biogels for you";break;
		case 30:ret="Some levels can be unlocked by completing previous ones";break;
		case 31:ret="Characters ignore your swipy finger?";
			ret+="\nTry to decrease the swipe sensitivity on the options menu";break;
		case 32:ret="Monster muncher is kinda like your own";
			ret+="\nvacuum cleaner for biogels";break;
		case 33:ret="Each character has different bonus, check it at the Lounge";break;
		case 34:ret="Buy new aliens in Laboratory";break;
		case 35:ret="Break a leg!";break;
		case 36:ret="Shield will protect you from anything. Except falling.";break;
		case 37:ret="Some say Galactic Convention were held";
			ret+="\nbecause we got nothing better to do";break;
		case 38:ret="Some say Galactic Conventions were held to discuss";
			ret+="\nthe latest gossips in the galaxy";break;
		case 39:ret="The Lounge is where all the aliens spend their free times";break;
		case 40:ret="Biosplicer will split biogel into two";break;
		case 41:ret="Tap to fly when you have a dynajet";break;
		case 42:ret="Eat your vegetables";break;
		case 43:ret="We are not good at grammars";break;
		// This case cannot be reached while tip stays within 0 to 43; it repeats tip 0 as a
		// fallback.
		default:ret="Upgrade your power up in laboratory";break;
		}
		return ret;
	}
}
