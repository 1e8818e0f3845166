/*
 * Spawns a particle effect and destroys ObjectToDestroy, either when a collider tagged Destructor
 * enters or when Destruct is called directly.
 */
using UnityEngine;
using System.Collections;

public class DestructableObject : MonoBehaviour {

	public GameObject ObjectToDestroy;
	public Transform ParticleTemplate;

    bool _destruct_flag = false;
	
	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Destructor")
        {
            Destruct();
        }
    }

    public void Destruct()
    {
        // The flag is set before the coroutine starts, so repeated triggers or calls during the
        // 0.03 s delay start no second destruction.
        if (!_destruct_flag)
        {
            try
            {
                _destruct_flag = true;
                StartCoroutine("destruct");
            }
            catch
            {
                //do nothing
            }
        }
    }

    IEnumerator destruct()
    {
        yield return new WaitForSeconds(.03f);
        Instantiate(ParticleTemplate, transform.position, ParticleTemplate.rotation);
        Destroy(ObjectToDestroy);
    }
}
