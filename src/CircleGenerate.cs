/*
 * Builds the obstacle course on Awake. It clears any existing children, spawns the stored Level
 * plus 5 gates spaced along z with a finish after the last one, and then names them "Gate 0",
 * "Gate 1" and so on. At level 0 that gives 5 gates.
 */
using UnityEngine;

public class CircleGenerate : MonoBehaviour
{
	private void Awake()
	{
		this.ObsToGen = PlayerPrefs.GetInt("Level");
		this.ObsToGen += 5;
		for (int i = 0; i < base.transform.childCount; i++)
		{
			// Destroy takes effect at end of frame, so these children still count in childCount
			// and GetChild until they are detached below.
			Object.Destroy(base.transform.GetChild(i).gameObject);
		}
		// Detaching leaves only the new gates as children, so GetChild(i - 1) in GenerateOBS
		// refers to the previous spawned gate.
		base.transform.DetachChildren();
		this.GenerateOBS();
		for (int j = 0; j < base.transform.childCount; j++)
		{
			base.transform.GetChild(j).name = "Gate " + j;
		}
	}

	private void GenerateOBS()
	{
		for (int i = 0; i < this.ObsToGen; i++)
		{
			if (i == 0)
			{
				// The integer Random.Range excludes its upper bound, so the first gate is always
				// Obstacle[0].
				GameObject gate = Object.Instantiate<GameObject>(this.Obstacle[Random.Range(0, 1)]);
				gate.transform.SetParent(base.transform);
				gate.transform.localPosition = new Vector3(0f, 0f, this.DistOfFirstObs);
			}
			else
			{
				// Levels below 2 use only static obstacles. From level 2, a roll of 8 or 9 out of
				// 0–9 gives a 20% chance of a moving obstacle with an animator speed between 0.3
				// and 1.
				if (PlayerPrefs.GetInt("Level") < 2)
				{
					GameObject gate = Object.Instantiate<GameObject>(this.Obstacle[Random.Range(0, this.Obstacle.Length)]);
					gate.transform.SetParent(base.transform);
					// Each gate sits DistBetwnObs beyond the previous one; with defaults and the
					// parent at the origin, that is 30, 50, 70 and so on.
					gate.transform.localPosition = new Vector3(0f, 0f, base.transform.GetChild(i - 1).position.z + this.DistBetwnObs);
				}
				else
				{
					int roll = Random.Range(0, 10);
					if (roll == 8 || roll == 9)
					{
						GameObject gate = Object.Instantiate<GameObject>(this.MovingObstacle[Random.Range(0, this.MovingObstacle.Length)]);
						gate.transform.SetParent(base.transform);
						gate.transform.localPosition = new Vector3(0f, 0f, base.transform.GetChild(i - 1).position.z + this.DistBetwnObs);
						gate.GetComponent<Animator>().speed = Random.Range(0.3f, 1f);
					}
					else
					{
						GameObject gate = Object.Instantiate<GameObject>(this.Obstacle[Random.Range(0, this.Obstacle.Length)]);
						gate.transform.SetParent(base.transform);
						gate.transform.localPosition = new Vector3(0f, 0f, base.transform.GetChild(i - 1).position.z + this.DistBetwnObs);
					}
				}
				// The finish goes DistLastObsFinish past the last gate, and an existing
				// Finish-tagged object is moved there instead of a new one being created.
				if (i == this.ObsToGen - 1)
				{
					if (!GameObject.FindGameObjectWithTag("Finish"))
					{
						Object.Instantiate<GameObject>(this.FinishOBJ).transform.position = new Vector3(0f, 1.5f, base.transform.GetChild(i).localPosition.z + this.DistLastObsFinish);
					}
					else
					{
						GameObject.FindGameObjectWithTag("Finish").transform.localPosition = new Vector3(0f, 1.5f, base.transform.GetChild(i).localPosition.z + this.DistLastObsFinish);
					}
				}
			}
		}
	}

	public GameObject FinishOBJ;

	public GameObject[] Obstacle;

	public GameObject[] MovingObstacle;

	public int DistLastObsFinish = 30;

	public int DistOfFirstObs = 30;

	public int DistBetwnObs = 20;

	private int ObsToGen;
}
