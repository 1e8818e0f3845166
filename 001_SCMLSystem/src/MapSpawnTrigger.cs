/*
 * When an enabled player enters, requests a map from GameManager.MapManager with the grandparent's
 * MapBlockManager ID, or -1 if absent, then destroys itself to fire once.
 */
using UnityEngine;
using LanreRa;

public class MapSpawnTrigger : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if (StatePlayer.Enable && other.gameObject.tag == Constant.Tag_Player)
        {
            int id = -1;
            if (transform.parent.parent.GetComponent<MapBlockManager>() != null)
            {
                id = transform.parent.parent.GetComponent<MapBlockManager>().ID;
            }
            GameManager.MapManager.spawnMap(id);
            Destroy(gameObject);
        }
    }
}
