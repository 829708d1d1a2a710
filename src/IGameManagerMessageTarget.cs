/*
 * Callbacks for menu selections and for a finished level's score and outcome.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface IGameManagerMessageTarget : IEventSystemHandler {
	void MenuCallBack(int index, int menuIndex);
	void LevelCallBack(int score, bool won);
}
