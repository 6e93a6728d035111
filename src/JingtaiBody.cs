/*
 * Ends the run when an object named Car hits this body. The type picks the game-over message: Dog
 * and Human get their own, and any other type, including the default Building, gets the bus crash
 * text. Setting isGameOver lets GameOverMenu show on its next Update.
 */
using UnityEngine;

public class JingtaiBody : MonoBehaviour {
    public AudioSource hitSound;
    public string type = "Building";
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Car")
        {
            if (type == "Dog")
            {
                GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[1]);
            }
            else if (type == "Human")
            {
                GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[0]);
            }
            else
            {
                GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[2]);
            }
            GameData.isGameOver = true;
            if (GameData.isOnSound)
            {
                hitSound.volume = GameData.soundValue;
                hitSound.Play();
            }
            Handheld.Vibrate();
        }
    }

}
