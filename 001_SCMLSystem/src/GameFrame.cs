/*
 * GUIFrame for gameplay that collects inspector references to the in-game HUD pieces and menus in
 * one object.
 */
using UnityEngine;

public class GameFrame : GUIFrame {
	public Transform ButtonFX;
	
	public EnergybarBehaviour EnergyBar;
	public WarpDock WarpDoc;
	public PowerbarBehaviour Powerbar;
	public ScoreBehaviour Score;
	public CurrencyBehaviour Currency;
	public CountDownBehaviour CountDown;
	public PauseBehaviour PauseButton;
	public NotifBehaviour Notification;
	public MenuPause PauseMenu;
	public MenuRevive ReviveMenu;
	public MenuGameOver GameoverMenu;
}
