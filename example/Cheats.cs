using ALRIRIO;
using UnityEngine;

/// <summary>The example's debug buttons: they give the player coins and wood on the current island, as
/// playing would, and move the tutorial on to a step.</summary>
public class Cheats : MonoBehaviour
{
    void AddCoins(double amount) => PlayerController.instance.AddCoins(amount, GameController.instance.currentLevel);

    void AddWood(double amount) => PlayerController.instance.AddResource("wood", amount, GameController.instance.currentLevel);

    void SetStep(int step) => PlayerController.instance.data.currentStepInt = step;
}
