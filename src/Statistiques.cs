/*
 * Rewrites the money, life and score labels from the public integer fields every frame, so other
 * scripts only need to change the fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class Statistiques : MonoBehaviour
{

    public Text txtMoney;
    public Text txtVie;
    public Text txtScore;
    public int money;
    public int vie;
    public int score;

    // Update is called once per frame
    void Update()
    {
        txtMoney.text = "Money : " + money.ToString();
        txtVie.text = "Vie : " + vie.ToString();
        txtScore.text = "Score : " + score.ToString();
    }

}
