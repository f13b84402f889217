/*
 * Tracks the enemies that belong to one area and relays pause, resume and clear requests to each
 * Enemy component. Start configures the assigned enemy_prefab object itself with this object's
 * Area, the points of the child path's iTweenPath and path number 0, then makes it the only list
 * entry. Update drops enemies from the list once they report a hit and destroys them after a
 * delay.
 */
using UnityEngine;
using System.Collections;

public class RunScript : MonoBehaviour
{
    private FPS player;

    private iTweenPath[] paths; 


    private Transform enemyGameObject;
    private Transform pathGameObject;
    private GameObject prefab_timer;
    private ArrayList enemyArray;

    public GameObject enemy_prefab;
    private int random;

    void Start ()
    {
        enemyGameObject = transform.FindChild("EnemyObject");
        enemyArray = new ArrayList();
        // This requires children named EnemyObject and path; the latter must carry an iTweenPath
        // whose pathName is looked up through iTweenPath.GetPath.
        string _pathName = transform.FindChild("path").GetComponent<iTweenPath>().pathName;
        Enemy es = enemy_prefab.GetComponent<Enemy>();
        es.SetArea(GetComponent<Area>());
        es.SetPathPoints(iTweenPath.GetPath(_pathName));
        es.SetPathNo(0);
        enemyArray.Add(enemy_prefab);
    }

    public void SetPlayer(FPS p)
    {
        player = p;
    }
    
    public void ClearArea()
    {
        for (int i = 0; i < enemyArray.Count; i++)
        {
            GameObject g = (GameObject)enemyArray[i];
            Enemy e = g.GetComponent<Enemy>();
            e.HitMe();
            enemyArray.Remove(g);
            Destroy(g, 4);
        }
    }

    public void Pause()
    {
        for (int i = 0; i < enemyArray.Count; i++)
        {
            GameObject g = (GameObject)enemyArray[i];
            Enemy e = g.GetComponent<Enemy>();
            e.Pause();
        }
    }

    public void Resume()
    {
        for (int i = 0; i < enemyArray.Count; i++)
        {
            GameObject g = (GameObject)enemyArray[i];
            Enemy e = g.GetComponent<Enemy>();
            e.Resume();
        }
    }

    void Update()
    {
        if(!GameConstants.isGameOver){
		    for (int i = 0; i < enemyArray.Count; i++)
            {
	            GameObject g = (GameObject) enemyArray[i];
	            Enemy e = g.GetComponent<Enemy>();

	            if (e.isHit)
	            {
                	enemyArray.Remove(g);
		            if (e.isHitInHead)
		            {
		                // Enemies hit in the head stay in the scene for 6 seconds before
		                // destruction, others for 2. Either way they leave the list at once, so
		                // each hit is handled only once.
		                Destroy(g, 6);
		            }
		            else
		            {
	                    Destroy(g, 2);		                
		            }
	            }
	        }
        }
    }

	private Timer CreateTimer(int delay_)
	{
		GameObject timer = (GameObject)(Instantiate(prefab_timer, Vector3.zero, Quaternion.identity));
		Timer t = (Timer)timer.GetComponent("Timer");
		t.SetTimeDuration(delay_);
		return t;
	}
}
