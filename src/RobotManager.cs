/*
 * Simulates UI taps. A launch taps takeoff on the in-flight panel; a restart taps restart on the
 * pause panel, waits ten seconds, then taps takeoff.
 */
using System.Collections;
using UnityEngine;

public class RobotManager : MonoBehaviour
{
	public InFlightPanelScript UI_inflightPanel;

	public PausePanelScript UI_pausePanel;

	private void RobotLaunchPlayer()
	{
		UI_inflightPanel.TouchTap("tapReadyForTakeoff");
	}

	private IEnumerator RobotRestartPlayer()
	{
		UI_pausePanel.BroadcastMessage("TouchTap", "tapRestartGame");
		yield return new WaitForSeconds(10f);
		UI_inflightPanel.TouchTap("tapReadyForTakeoff");
	}
}
