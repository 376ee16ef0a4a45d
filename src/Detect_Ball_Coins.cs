/*
 * Calls LevelPassed when an object on layer 8 enters this trigger during play. Each coin adds one
 * to both the run's bonus_score and the saved score.
 */
using UnityEngine;

public class Detect_Ball_Coins : MonoBehaviour
{
    public LayerMask Layers;

    void Start()
    {
        Layers.value = 8;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Layers && MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.GameStateOn)
        {

            BallManager.BallManagerClass.LevelPassed();

        }

        if (other.CompareTag("coin"))
        {
            BallManager.BallManagerClass.bonus_score++;
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
        }

    }

}
