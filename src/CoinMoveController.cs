/*
 * Pulls this object toward the object tagged PlayerTrigger once isCanMove is set, and destroys it
 * when it touches that trigger.
 */
using UnityEngine;

public class CoinMoveController : MonoBehaviour {

    private GameObject target;
    public bool isCanMove = false;
    public float speed = 50;
    // Use this for initialization
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("PlayerTrigger");
    }

    // Update is called once per frame
    void Update()
    {
        if (isCanMove)
        {
            // Each step is capped at speed units per second, so the object stops on the target
            // position instead of overshooting it.
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, Time.deltaTime * speed);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("PlayerTrigger"))
        {
            Destroy(this.gameObject);
        }
    }
}
