/*
 * Holds the game state behind the static Gm accessor. setGameState stores the new GameStates value
 * on that shared instance and, when anyone has subscribed, raises OnStateChangeHandler with it.
 * Awake on the scene component starts each session in MainMenu.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static int Score;
    public static GameManager Gm
    {

        get
        {
            return instance;
        }


    }

    public enum GameStates
    {
        play,
        gameOver,
        MainMenu,
        readytoplay
    }

    public  delegate void onStateHanlder(GameManager gm);

    public event onStateHanlder OnStateChangeHandler;

    public GameStates currGameState{ get; private set; }

    public void setGameState(GameStates state)
    {

        instance.currGameState = state;
        if(OnStateChangeHandler != null)
        {
            OnStateChangeHandler.Invoke(instance);
        }
    }


    static GameManager instance = new GameManager();
    private void Awake()
    {
        Gm.setGameState(GameStates.MainMenu);
    }
   
}
