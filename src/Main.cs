/*
 * Runs the race scene's phases. Start sets up the pause menu, race, outro and intro in that order,
 * handing this manager or the race to the later parts. It then starts the music loop unless the
 * PlayMusic preference is 0. Update sends each frame to the intro or the race depending on the
 * current phase.
 */
using UnityEngine;

public enum GamePhase
{
	MainMenu = 0,
	PauseMenu,
	Race,
	Intro,
	Outro
}
public class Main : MonoBehaviour
{
	
	private GamePhase gamePhase = GamePhase.Intro;
	private AudioSource musicLoop;
	public Race race = new Race();
	public PauseMenu pauseMenu = new PauseMenu();
	public Outro outro = new Outro();
	public Intro intro = new Intro();
	
	public void Start()
	{
		pauseMenu.Start();
		race.Start(this);
		outro.Start(race);
		intro.Start(this);
		intro.GotoPhase();
		// A missing PlayMusic key is saved as 1, so music plays by default.
		if (!PlayerPrefs.HasKey("PlayMusic")){
			PlayerPrefs.SetInt("PlayMusic",1);
		}
		if (PlayerPrefs.GetInt("PlayMusic", 1) != 0)
		{	
			musicLoop = (AudioSource) GameObject.Find("/_Manager/Music Loop").GetComponent(typeof(AudioSource));
			musicLoop.Play();
		}
		SetGamePhase(GamePhase.Intro);
	}

	
	public void Update()
	{
		if( gamePhase == GamePhase.Intro){
			intro.Update();
		}
		else if (gamePhase == GamePhase.Race){
			
			// The intro keeps updating during the race while its label is still showing.
			if (intro.GetShowLabel()){
				intro.Update();
			}
			
			race.Update();
		}
		else if (gamePhase == GamePhase.Outro){
			race.Update();
		}
	}
	
	public Ship FindPlayer( GameObject newPlayer)
	{
		
		return race.FindPlayer(newPlayer);
		
	}
	
	public void SetGamePhase(GamePhase newGamePhase)
	{
		// Outro setup and the race GUI exit run only on the switch into Outro, not on repeated
		// calls.
		if( gamePhase != GamePhase.Outro && newGamePhase == GamePhase.Outro){
			outro.GotoPhase();
			race.GuiExit();
		}
		
		gamePhase = newGamePhase;
	}
	
	public GamePhase GetGamePhase()
	{
		return gamePhase;
	}
	
	public PauseMenu GetPauseMenu()
	{
		return pauseMenu;
	}
	
	public Ship GetPlayer( int index)
	{
		return race.GetPlayer(index);
	}
	
	public void PlaySound( string newSound)
	{
		((AudioSource) GameObject.Find("/_Manager/" + newSound).GetComponent(typeof(AudioSource))).Play();
	}
}
