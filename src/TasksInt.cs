/*
 * Runs rounds of challenges read from an XML asset and kept in PlayerPrefs. Start picks or reloads
 * one entry per slot, checks each slot's requirements against progress counters, marks the tagged
 * frames done or not, then clears the counters. When every slot is done the "shop" panel slides up
 * through TaskMove. Once that slide ends, Update raises the round pref "tasks", pays Reward, picks
 * new entries and slides the panel down. The "istut" pref gates this: below 1 nothing runs, and 3
 * means a finished round is waiting to roll over.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Xml;

public class TasksInt : MonoBehaviour {

	public TextAsset mpp;
	public GameObject tskShow;
	public GameObject gbn;
	/// <summary>
	/// Keys are a parameter name plus the slot index, as in "text0"; text values are strings and
	/// requirements are ints.
	/// </summary>
	private Hashtable tHash = new Hashtable();
	/// <summary>
	/// Entries are named 1..maxTasks; the field tasks is the slot count and must not exceed
	/// maxTasks.
	/// </summary>
	public int maxTasks = 17;
	public int tasks = 3;
	public float dlt = 1.0f;
	public int Reward = 500;

	/// <summary>
	/// Each name is a PlayerPrefs progress counter and, with a slot index added, a requirement key
	/// in tHash.
	/// </summary>
	private string[] counters = {"sgn_kill", "bee_kill", "die0_", "die1_", "die2_", "sgn_kill0", "sgn_kill1", "sgn_kill2", "miles_", "armore", "stars"};

	private void DestroyTasks () {
		GameObject[] obj = GameObject.FindGameObjectsWithTag ("ramka");
		for (int i = 0; i < obj.Length; ++i) {
			DestroyObject(obj[i]);
		}
	}

	private void GetReward(int pnt) {
		PlayerPrefs.SetInt ("points", PlayerPrefs.GetInt ("points") + pnt);
	}

	private bool AllComplete () {
		bool res = true;
		for (int i = 0; i < tasks; ++i) {
			if (PlayerPrefs.GetInt ("task" + i.ToString ()) == 0) {
				res = false;
			}
		}
		return res;
	}

	private void ResetTasks() {
		for (int i = 0; i < tasks; ++i) {
			PlayerPrefs.SetInt ("task" + i.ToString (), 0);
		}
	}

	/// <summary>
	/// A slot is done unless some counter's requirement for it exceeds the stored count, so a slot
	/// without requirements is done at once. Flags are set here and never cleared.
	/// </summary>
	private void RecalcTasks() {
		for (int i = 0; i < tasks; ++i) {
			bool done = true;
			for(int j = 0; j < counters.Length; ++j) {
				if (tHash[counters[j] + i.ToString ()] != null) {
					Debug.Log("Pedulya");
					if (int.Parse (tHash[counters[j] + i.ToString ()].ToString()) > PlayerPrefs.GetInt (counters[j])) {
						done = false;
					}
				}
			}
			Debug.Log (done);
			if (done) {
				PlayerPrefs.SetInt("task" + i.ToString (), 1);
			}
		}
	}

	private void InitChal() {
		PlayerPrefs.SetInt ("IC", 0);
		for (int i = 0; i < counters.Length; ++i) {
			PlayerPrefs.SetInt(counters[i], 0);
		}
	}

	private void SetText() {
		GameObject ok = GameObject.FindGameObjectWithTag ("listva");
		TextMesh uSelf = (TextMesh)ok.GetComponent ("TextMesh");
		uSelf.text = "Privet\nmedved";
	}

	/// <summary>
	/// Walks the children of every level element in order. A name child switches matching on when
	/// its text equals txt and off otherwise, and the flag carries into later levels until the next
	/// name child.
	/// </summary>
	public void ReadLvlParam(string txt, string task_num) {
		bool matched = false;
		XmlDocument xDoc = new XmlDocument();
		xDoc.XmlResolver = null;
		xDoc.LoadXml(mpp.text);
		XmlNodeList level_list = xDoc.GetElementsByTagName("level");
		foreach(XmlNode level in level_list) {
			XmlNodeList levelcontent = level.ChildNodes;
			foreach(XmlNode levelparam in levelcontent) {
				if (levelparam.Name == "name") {
					if (levelparam.InnerText != txt) {
						matched = false;
					}
					else {
						matched = true;
					}
				} else if (matched) {
					if (levelparam.Name == "text"){
						string s;
						string temp = levelparam.InnerText;
						// With round pref 4, %lvl0 becomes 3 (integer 4/2 + 1), %lvl1 4, %lvl2 8,
						// %lvl* 40 and %lvl# 400.
						s = (PlayerPrefs.GetInt ("tasks") / 2 + 1).ToString();
						temp = temp.Replace ("%lvl0", s);
						s = (PlayerPrefs.GetInt ("tasks")).ToString ();
						temp = temp.Replace ("%lvl1", s);
						s = (PlayerPrefs.GetInt ("tasks") * 2).ToString ();
						temp = temp.Replace ("%lvl2", s);
						s = (PlayerPrefs.GetInt ("tasks") * 10).ToString ();
						temp = temp.Replace ("%lvl*", s);
						s = (PlayerPrefs.GetInt ("tasks") * 100).ToString ();
						temp = temp.Replace ("%lvl#", s);
						tHash[levelparam.Name + task_num] = temp;
					}
					// Other children store a value only when their whole text is one placeholder,
					// and then they store it as an int.
					if (levelparam.InnerText == "%lvl0" ) tHash[levelparam.Name + task_num] = PlayerPrefs.GetInt ("tasks") / 2 + 1;
					if (levelparam.InnerText == "%lvl1" ) tHash[levelparam.Name + task_num] = PlayerPrefs.GetInt ("tasks");
					if (levelparam.InnerText == "%lvl2" ) tHash[levelparam.Name + task_num] = PlayerPrefs.GetInt ("tasks") * 2;
					if (levelparam.InnerText == "%lvl*" ) tHash[levelparam.Name + task_num] = PlayerPrefs.GetInt ("tasks") * 10;
					if (levelparam.InnerText == "%lvl#" ) tHash[levelparam.Name + task_num] = PlayerPrefs.GetInt ("tasks") * 100;

				}
			}
		}
	}

	/// <summary>
	/// Draws distinct entries: rand_num counts the unpicked indices and need_num selects the
	/// need_num-th of them. So maxTasks 5 with index 2 taken and need_num 3 lands on index 3, entry
	/// 4. Each slot's flag is reset and its entry saved as "num" plus the slot.
	/// </summary>
	private void PickupTasks () {
		int need_num;
		int iter_num;
		int save_num;
		int rand_num = maxTasks;
		bool[] check_li = new bool[maxTasks];
		for (int i = 0; i < maxTasks; ++i) {
			check_li [i] = false;
		}
		for (int i = 0; i < tasks; ++i) {
			PlayerPrefs.SetInt("task" + i.ToString (), 0);
			need_num = UnityEngine.Random.Range(0, rand_num) + 1;
			iter_num = 0;
			save_num = 0;
			for (int z = 0; z < maxTasks; ++z) {
				if (check_li[z]) continue;
				++iter_num;
				if (iter_num == need_num) {
					check_li[z] = true;
					save_num = z;
					break;
				}
			}
			need_num = save_num + 1;
			--rand_num;
			ReadLvlParam (need_num.ToString (), i.ToString ());
			PlayerPrefs.SetInt ("num" + i.ToString (), need_num);
		}
	}

	private void PickupTasks_alr () {
		for (int i = 0; i < tasks; ++i) {
			int k = PlayerPrefs.GetInt("num" + i.ToString ());
			ReadLvlParam(k.ToString(), i.ToString ());
		}
	}

	/// <summary>
	/// Needs a string under "text" plus the slot for every slot; a literal backslash-n from the XML
	/// becomes a line break.
	/// </summary>
	private void ShowTasks() {
		GameObject panel = GameObject.FindGameObjectWithTag ("shop");
		for (int i = 0; i < tasks; ++i) {
			GameObject frame = GameObject.FindGameObjectWithTag("n" + i.ToString());
			GameObject no = frame.transform.Find("no").gameObject;
			SpriteRenderer noR = (SpriteRenderer)no.GetComponent ("SpriteRenderer");
			if (PlayerPrefs.GetInt("task" + i.ToString()) == 1) {
				noR.enabled = false;
			}else {
				noR.enabled = true;
			}
			GameObject yes = frame.transform.Find("yes").gameObject;
			SpriteRenderer yesR = (SpriteRenderer)yes.GetComponent ("SpriteRenderer");
			if (PlayerPrefs.GetInt("task" + i.ToString()) == 1) {
				yesR.enabled = true;
			}else {
				yesR.enabled = false;
			}
			GameObject label = frame.transform.GetChild(0).gameObject;
			TextMesh labelMesh = (TextMesh)label.GetComponent("TextMesh");
			string text = (string)tHash["text" + i.ToString()];
			text = text.Replace ("\\n", "\n");
			labelMesh.text = text;
			frame.transform.parent = panel.transform;
		}
	}
	private void TaskGOset(float x1, float x2) {
		GameObject panel = GameObject.FindGameObjectWithTag ("shop");
		TaskMove move = (TaskMove)panel.GetComponent ("TaskMove");
		move.dstYU = x1;
		move.dstYD = x2;
	}

	private void TaskGOget(out float x1, out float x2) {
		GameObject panel = GameObject.FindGameObjectWithTag ("shop");
		TaskMove move = (TaskMove)panel.GetComponent ("TaskMove");
		x1 = move.dstYU;
		x2 = move.dstYD;
	}

	void Start () {
		Debug.Log ("huii");
		Debug.Log (PlayerPrefs.GetInt ("die1_"));
		if (PlayerPrefs.GetInt ("istut") >= 1) {
			GameObject panel = (GameObject)Instantiate(gbn);
			if (PlayerPrefs.GetInt ("istut") == 1) {
				panel.transform.position = new Vector3 (panel.transform.position.x, panel.transform.position.y + 5.0f, panel.transform.position.z);
				TaskGOset (0.0f, 5.0f);
				PlayerPrefs.SetInt ("istut", 2);
			}
			Debug.Log (PlayerPrefs.GetInt ("num0"));
			Debug.Log (PlayerPrefs.GetInt ("num1"));
			Debug.Log (PlayerPrefs.GetInt ("num2"));
			// The first run starts the round at 1 and draws fresh entries; later runs reload the
			// saved ones.
			if (!PlayerPrefs.HasKey ("tasks")) {
				PlayerPrefs.SetInt ("tasks", 1);
				PickupTasks ();
			} else {
				PickupTasks_alr ();
			}
			if (!PlayerPrefs.HasKey ("IC")) {
				InitChal();
			}
			
			RecalcTasks ();
			ShowTasks ();
			// Because the counters are cleared after each check, a requirement must be met by
			// counts gathered since the previous Start.
			InitChal (); // CLEAR CHALLENGES
			
			if (AllComplete ()) {
				TaskGOset(7.0f, 0.0f);
				PlayerPrefs.SetInt ("istut", 3);
			}
		}
	}
	
	void Update () {
		float dstYU = 0.0f;
		float dstYD = 0.0f;
		if (PlayerPrefs.GetInt ("istut") >= 1) {
			TaskGOget (out dstYU, out dstYD);
		}
		// Runs once the upward slide has finished; setting "istut" back to 2 stops it from
		// repeating next frame.
		if (dstYU <= 0 && dstYD <= 0 && PlayerPrefs.GetInt("istut") == 3) {
			Debug.Log("Privetddd");
			PlayerPrefs.SetInt ("tasks", PlayerPrefs.GetInt ("tasks") + 1);
			GetReward(Reward);
			PickupTasks ();
			ShowTasks ();
			PlayerPrefs.SetInt ("istut", 2);
			TaskGOset(0.0f, 7.0f);
		}
	}
}
