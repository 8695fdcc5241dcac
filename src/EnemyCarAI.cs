/*
 * Drives a NavMeshAgent around the Positions waypoints in a loop, pausing briefly at each one and
 * getting faster with every leg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyCarAI : MonoBehaviour
{
    NavMeshAgent agent;
    public Transform[] Positions;
    public GameObject parentPos;
    int counter;
    bool checkOnce; //To enable Coroutine once
    public float increaseSpeed = 0.1f;
    Transform temp;
    bool isCarStart;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(Positions[counter].position);
    }

    private void Update()
    {
        // The > 0 check ignores a zero distance, and checkOnce keeps the coroutine from starting
        // again every frame until nextPos clears it.
        if (agent.remainingDistance < 4 && agent.remainingDistance > 0 && !checkOnce)
        {
            agent.Stop();
            StartCoroutine(nextPos());
            checkOnce = true;
        }
    }

    IEnumerator nextPos()
    {
        counter = counter + 1;
        yield return new WaitForSeconds(0.2f);

        // With three positions, counter goes 1, 2, then 3 wraps to 0, so the route repeats.
        if (counter == Positions.Length)
        {
            counter = 0;
        }
        agent.SetDestination(Positions[counter].position);


        
        // Speed has no upper bound: it rises by 0.1 at each waypoint.
        agent.speed += increaseSpeed;
        agent.Resume();
        checkOnce = false;
    }

}
