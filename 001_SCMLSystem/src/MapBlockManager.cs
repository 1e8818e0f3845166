/*
 * Fills one map block with pickups: spawnComponents activates the block's children one per frame,
 * then runs the coin, energy and item spawners in that order. Item choice is a weighted draw whose
 * cumulative bands are built once in Awake from StatePlayer's probability values, so later changes
 * to those values don't reach an existing block. Every spawned object is parented to this block's
 * transform, so it moves and is destroyed with the block.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanreRa;
public class MapBlockManager : MonoBehaviour {

    public int ID = -1;
	public DifficultyType Difficulty;
    public MapSpawnTrigger MapTrigger;

    public Transform CharacterSpawn; //spawn location of the character for the acitve map
    public Transform EndPoint; //the end point of the map
    public Transform CoinTemplate; //biogel template
    public Transform EnergyTemplate; //energy template
    public Transform EggTemplate; //munchie egg template
    public Transform GreenprintTemplate; //greenprint template
    public Transform ShieldTemplate; //shield powerup template
    public Transform JetpackTemplate; //jetpack powerup template
	public Transform SplicerTemplate; //splicer powerup template

	public List<Transform> CoinSpawners; //list of biogel spawner
	public List<Transform> EnergySpawners; //list of energy spawner
	public List<Transform> ItemSpawners; //list of item (egg, greenprint, ability) spawner

	int _eggprob; //egg probability
	int _greenprintprob; //greenprint probability
	int _shieldprob; //shield probability
	int _jetprob; //jetpack probability
	int _splicerprob; //splicer probability
	int _sumprob; //sum of the probability
	int _noneprob = 2; //none probability (nothing spawned)

    bool _spawnflag;

	/// <summary>
	/// Bands are cumulative upper bounds: with egg 3, greenprint 2, shield 2, jetpack 1 and splicer
	/// 1, the thresholds are 3, 5, 7, 8 and 9, and _sumprob is 9 + 2 = 11. Values are truncated to
	/// int.
	/// </summary>
	void Awake()
	{
		_sumprob = (int)StatePlayer.EggProb.Value + (int)StatePlayer.GreenprintProb.Value + (int)StatePlayer.ShieldProb.Value + (int)StatePlayer.JetpackProb.Value + (int)StatePlayer.SplicerProb.Value + _noneprob;
		_eggprob = (int)StatePlayer.EggProb.Value;
		_greenprintprob = _eggprob + (int)StatePlayer.GreenprintProb.Value;
		_shieldprob = _greenprintprob + (int)StatePlayer.ShieldProb.Value;
		_jetprob = _shieldprob + (int)StatePlayer.JetpackProb.Value;
		_splicerprob = _jetprob + (int)StatePlayer.SplicerProb.Value;
	}
	
	IEnumerator spawnCoins()
	{
		// Random.Range with int arguments excludes the maximum, so rand is 1 to 9; a BiogelProb of
		// 9 spawns coins every time, 0 never.
		int rand = Random.Range(1,10);

        if (rand <= StatePlayer.BiogelProb.Value)
        {
    		foreach(Transform t in CoinSpawners)
    		{
    			Transform tempCoin = (Transform)Instantiate(CoinTemplate, t.position, t.rotation);
    			tempCoin.parent = transform;
    			// Yielding once per spawner spreads the instantiation cost across frames.
    			yield return new WaitForEndOfFrame();
    		}
        }
	}
	
	IEnumerator spawnEnergies()
	{
		// No energy spawns at all while the player is energy-boosted.
		if(!StatePlayer.IsEnergyBoosted)
		{
			int rand = Random.Range(1,10);
            if (rand <= StatePlayer.EnergyProb.Value)
            {
                foreach (Transform t in EnergySpawners)
                {
                    Transform tempEnergy = (Transform)Instantiate(EnergyTemplate, t.position, t.rotation);
                    tempEnergy.parent = transform;
                    yield return new WaitForEndOfFrame();
                }
            }
		}
	}
	
	IEnumerator spawnItems()
	{
		foreach(Transform t in ItemSpawners)
		{
			// rand is 1 to _sumprob - 1; in the example above, 1–3 gives egg, 4–5 greenprint, 6–7
			// shield, 8 jetpack, 9 splicer and 10 nothing.
			int rand = Random.Range(1, _sumprob);
			// A gated band does not redraw: a roll in the egg band while munching, or in the
			// shield band while a shield is held, spawns nothing at this spawner.
			if(rand <= _eggprob && !StatePlayer.IsMunching)
			{
				Transform tempItem = (Transform)Instantiate(EggTemplate, t.position, t.rotation);
				tempItem.parent = transform;
			}
            else if (rand > _eggprob && rand <= _greenprintprob)
            {
				Transform tempItem = (Transform)Instantiate(GreenprintTemplate, t.position, t.rotation);
				tempItem.parent = transform;
			}
			else if (rand > _greenprintprob && rand <= _shieldprob && StatePlayer.CurrentShield <= 0)
            {
				Transform tempItem = (Transform)Instantiate(ShieldTemplate, t.position, t.rotation);
				tempItem.parent = transform;
            }
			else if (rand > _shieldprob && rand <= _jetprob && !StatePlayer.JetpackFlag)
            {
				Transform tempItem = (Transform)Instantiate(JetpackTemplate, t.position, t.rotation);
				tempItem.parent = transform;
            }
			else if (rand > _jetprob && rand <= _splicerprob && !StatePlayer.SplicerFlag)
			{
				Transform tempItem = (Transform)Instantiate(SplicerTemplate, t.position, t.rotation);
				tempItem.parent = transform;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	void Update () 
    {
	
	}

    IEnumerator spawnComponents()
    {
        // The flag makes the coroutine run only once per block; SpawnFlag exposes it to other
        // code.
        if (!_spawnflag)
        {
            _spawnflag = true;

            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                yield return new WaitForEndOfFrame();
            }

            // Yielding on each nested coroutine keeps coins, energies and items strictly
            // sequential.
            yield return StartCoroutine("spawnCoins");
            yield return StartCoroutine("spawnEnergies");
            yield return StartCoroutine("spawnItems");            
        }
    }
    public bool SpawnFlag
    {
        get
        {
            return _spawnflag;
        }
    }
}
