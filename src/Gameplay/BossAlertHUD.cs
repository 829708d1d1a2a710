/*
 * Blinks an alert object whenever a BossIncomingEvent is raised on the shared EventManager. Each
 * of the blinkCount cycles shows the object for blinkDuration seconds and then hides it for the
 * same time.
 */
using BRIREVAN.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
	public class BossAlertHUD : MonoBehaviour
	{
		public GameObject alert;
		public int blinkCount;
		public float blinkDuration;

		private Coroutine blinkCoroutine;

		private void Awake()
		{
			EventManager.Instance.AddListener<BossIncomingEvent>(e => OnBossIncoming());
			alert.SetActive(false);
		}

		private void OnBossIncoming()
		{
			// Stopping first makes a repeated event restart the sequence rather than run two blink
			// loops together.
			Stop();
			blinkCoroutine = StartCoroutine(Blink());
		}

		public void Stop()
		{
			if (blinkCoroutine != null)
			{
				StopCoroutine(blinkCoroutine);
				blinkCoroutine = null;
			}
		}

		private System.Collections.IEnumerator Blink()
		{
			// Example: blinkCount 3 and blinkDuration 0.5 give three flashes over 3 seconds.
			for (int i = 0; i < blinkCount; i++)
			{
				alert.SetActive(true);
				yield return new WaitForSeconds(blinkDuration);
				alert.SetActive(false);
				yield return new WaitForSeconds(blinkDuration);
			}
		}
	}
}
