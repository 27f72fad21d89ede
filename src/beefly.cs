using UnityEngine;

/// <summary>
/// A bee: who is "ai" for the enemy bees. The player's bee loses a life on each collision, and
/// below zero the level's bee is no longer alive.
/// </summary>
public class beefly : MonoBehaviour {

	public string who;
	public int lives;
	public int hits;

	public void EnemyBeeDeath () {
		DestroyObject (gameObject);
	}

	void OnCollisionEnter (Collision my_collision) {
		if (who == "ai") return;
		lives--;
		if (lives < 0) {
			foreach (lvlgenerator lvl in FindObjectsOfType (typeof(lvlgenerator))) {
				lvl.beealive = false;
			}
		}
	}
}
