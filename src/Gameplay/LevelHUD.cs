/*
 * Shows the current level number and an enemy kill counter. Both are updated only through events
 * raised on the shared EventManager.
 */
using BRIREVAN.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class LevelHUD : MonoBehaviour
    {
        public Text levelLabel;
        public Text enemyCountLabel;
        public Color validatedColor;
        public Color waitingColor;

        public void Awake()
        {
            EventManager.Instance.AddListener<LevelChangedEvent>(e => OnLevelChanged(e.level));
            EventManager.Instance.AddListener<LevelEnemyCountChangedEvent>(e =>
                OnEnemyCountChanged(e.killedEnemies, e.minKilledEnemies));
        }

        private void OnLevelChanged(int level)
        {
            // Concatenating with an empty string turns the int into its text.
            levelLabel.text = level + "";
        }

        private void OnEnemyCountChanged(int killedEnemies, int minKilledEnemies)
        {
            enemyCountLabel.text = killedEnemies + " / " + minKilledEnemies;
            // Example: 4 / 5 uses waitingColor, and 5 / 5 or more switches to validatedColor.
            enemyCountLabel.color = killedEnemies >= minKilledEnemies ? validatedColor : waitingColor;
        }
    }
}
