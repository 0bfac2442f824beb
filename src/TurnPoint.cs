using UnityEngine;

public class TurnPoint : MonoBehaviour {

   public bool isReached;

   /// <summary>
   /// Marks itself reached the first time a Player-tagged collider enters, and notifies its parents
   /// only once.
   /// </summary>
   void OnTriggerEnter(Collider other) {
      if ((other.gameObject.tag == "Player") && !isReached) {
         isReached = true;
         SendMessageUpwards("TurnPointReached");
      }
   }
}
