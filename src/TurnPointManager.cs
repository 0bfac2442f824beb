using UnityEngine;

/// <summary>
/// Runs a sequence of turn points: in competition mode only the current one is active, and each one
/// reached advances to the next and notifies the competition manager.
/// </summary>
public class TurnPointManager : MonoBehaviour {

   public GameObject competitionManager;
   public Transform startPoint;
   public GameObject[] TurnPoints;
   public int currentTP;
   public bool isFinished;

   // Use this for initialization
   void Start () {
      if (PlayerPrefs.GetInt(Utils.keyCompetitionMode) == 1) {
         SetCurrentTP(0);
      } else {
         foreach (GameObject tp in TurnPoints) {
            tp.SetActive(false);
         }
      }

	   competitionManager = GameObject.FindGameObjectWithTag("CompetitionManager");
   }

   void SetCurrentTP(int iTP) {
      for (int i=0; i < TurnPoints.Length; i++) {
         if (i == iTP) {
            TurnPoints[i].SetActive(true);
         } else {
            TurnPoints[i].SetActive(false);
         }
      }
   }

   void TurnPointReached() {
      // With three points, reaching 0 and 1 broadcasts 1 and 2; reaching the last sends
      // RaceFinished once, guarded by isFinished.
      if (currentTP < TurnPoints.Length - 1) {
         competitionManager.BroadcastMessage("TurnPointReached",currentTP+1);
         currentTP += 1;
         SetCurrentTP (currentTP);
		    }
		    else if(!isFinished)
		    {
				competitionManager.BroadcastMessage("RaceFinished");
				isFinished = true;
		    }
   }
	
}
