/*
 * Colors displayImage with the dangerColors entry at the index given by the board controller's
 * current danger level, cast to an integer.
 */
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Zombicide.Ingame;

public class DangerLevelDisplayer : MonoBehaviour {

    public Image displayImage;

    public Color[] dangerColors;

    public void Refresh(BoardCharacter character)
    {
        int dangerLevel = (int) BoardGameController.Instance.BoardDangerLevel.DangerLevel;        
        displayImage.color = dangerColors[dangerLevel];
    }
}
