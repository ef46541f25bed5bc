using UnityEngine;

/// <summary>
/// A bystander. Its death counts once toward the game-over score.
/// </summary>
public class NormalHuman : MonoBehaviour
{
    public GameManager gm;

    bool Counted;

    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void DeathIncrement()
    {
        if (!Counted)
        {
            Counted = true;
            gm.GameOverIncrement();
        }
    }
}
