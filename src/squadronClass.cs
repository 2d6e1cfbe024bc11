using UnityEngine;

[System.Serializable]
public class squadronClass  //сквадрон самолетов одного типа
{
	public bool hide;			//initial hide or show (no spawn)
	public bool destroy;		//this plane need to be destroyed (for not destroy)
	public bool protect;
	public bool randomRot;		//create in random direction (or by module)
	public int num = 1;			//number planes to spawn at once
	public int numWaves = 1;	//number waves to spawn
	public float delay;			//delay, when spawn (from start or waveEnd)
	public string prefabName;	//prefab name to spawn
	public Vector3 pos;			//planes spawn position
	public Vector3 spread;		//planes spread (offset from previous)
	public float randomPos;		//random displacement
	public float angle;			//направление вылета
	public int party = 2;	//party of planes
	public bool spawnHelpersWhenDie;
	
	public GameObject[] plane; //GameObjects of this squadrone
	public SquadronePhase state = SquadronePhase.NotSpawned;     //0 - nospawn, 1 - spawn_wait, 2 - empty
	public int count;		//count of planes in this squadrone (all waves)
	private PlanesManager manager;
	private float time;

	public virtual void Init(PlanesManager m)
	{
		manager = m;
		time = Time.time;
		
		// Hidden squadrons go straight to Destroyed, so they never spawn.
		if(hide)
			state = SquadronePhase.Destroyed;
		else
			Settings.pause = false;
	}
	
	public virtual void Idle()
	{
		if(state == SquadronePhase.NotSpawned)   //not spawned
		{
			// Delay counts from Init for the first wave and from the moment the last wave was
			// cleared for the others.
			if(time + delay <= Time.time)
			{
				numWaves --;  //уменьшаем кол-во оставшихся волн
				Spawn();
				state = SquadronePhase.Spawned;
				time = Time.time;
			}
		}
		else if(state == SquadronePhase.Spawned) //spawned
		{
			// Live planes are counted only once every 2 seconds, so a cleared wave can take up to
			// 2 s to be noticed.
			if(time + 2 <= Time.time)	//раз в 2 секунды
			{
				time = Time.time;
				
				//считаем кол-во живых самолетов из сквадрона
				count = 0;
				for(int i=0; i<plane.Length; i++)
					if(plane[i]) 
						count ++;

				if(count > 0)
					return;
					
				//если все сбиты, то переходим фазу на новую
				if(numWaves > 0)
					state = SquadronePhase.NotSpawned;
				else
					state = SquadronePhase.Destroyed;
			}
		}
	}
	
	public virtual Vector3 GetPos(int i)
	{
		float x = 0;
		float y = 0;
		float z = 0;
		
		if(randomPos > 0)
		{
			x = Random.Range(-randomPos, randomPos);
			y = Random.Range(-randomPos, randomPos);
			z = Random.Range(-randomPos, randomPos);
		}
		
		// Plane i sits at pos + spread*i plus an optional random offset in each axis, up to
		// randomPos.
		return pos + spread*i + new Vector3(x, y, z);
	}
		
	//вычисляем сколько остается до конца уровня
	public virtual int GetPlanesCount() 
	{
		if(state == SquadronePhase.Waiting) //если находимся в ожидании
		{
			count = 0;
			for(int j=0; j<plane.Length; j++)
				if(plane[j]) 
					count ++;
				
			return count;
		}
		
		//считаем кол-во живых самолетов из сквадрона
		//считаем сколько самолетов появится из оставшихся волн + волна про которую думал, что закончилась
		return count + num * numWaves;
	}
	
	public virtual void Spawn()
	{
		// The array is replaced, so planes from earlier waves are no longer counted.
		plane = new GameObject[num];
		count = num;
		Object prefab = Resources.Load("Enemies/" + prefabName);
		
		// If the prefab is missing the plane array stays all null, so the next check treats the
		// wave as cleared.
		if(!prefab) {
			Debug.Log("ERROR squadron plane name:" + prefabName);
			return;
		}
		
		for(int i=0; i<num; i++)
		{			
			plane[i] = (GameObject)Object.Instantiate(prefab, GetPos(i), Quaternion.identity);
			
			//shiped by spawner
			plane[i].tag = "Plane";
						
			if(randomRot)
			{
				int randomAngle = Random.Range(0, 360);
				
				Vector3 rot = plane[i].transform.eulerAngles;
				rot.y = randomAngle;
				plane[i].transform.eulerAngles = rot;
			}
			else
			{
				Vector3 rot = plane[i].transform.eulerAngles;
				rot.y = angle;
				plane[i].transform.eulerAngles = rot;
			}
			
			// Party and manager are broadcast to the plane's children and also set directly on its
			// Targetable.
			plane[i].BroadcastMessage("SetParty", party);
			plane[i].SendMessage("SetManager", manager);
			plane[i].SendMessage("SetSpawnHelpers", spawnHelpersWhenDie, SendMessageOptions.DontRequireReceiver);
			
			Targetable t = (Targetable)plane[i].GetComponent(typeof(Targetable));
			t.SetParty(party);
			t.SetManager(manager);
			
			// A quest marker is set only for planes whose flag matches the mission type: protect
			// for Protect, destroy for Eliminate.
			if(!manager.hideRadarStars)
				if(destroy || protect)
					t.SetQuest(manager.missionType == MissionType.Protect && protect || manager.missionType == MissionType.Eliminate && destroy);
		}
	}
}
