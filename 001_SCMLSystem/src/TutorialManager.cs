/*
 * Holds inspector references to a tutorial menu and a tutorial block template.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
	public MenuTutorial TutorialMenu;
	public MapBlockManager TutorialBlockTemplate;
}
