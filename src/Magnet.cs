/*
 * Pulls in coins after the object touches a Magnet-tagged pickup, which it destroys. From then on,
 * each frame, every Coin within magnetScope is marked as able to move.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{

    public int magnetScope;//磁铁的有效吸力范围
    public bool isMagnet;//磁铁是否已经开始吸金币

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isMagnet)
        {
            // The range is checked again every frame, so coins that come into range later are
            // caught too.
            Collider[] collider = Physics.OverlapSphere(transform.position, magnetScope);
            foreach (Collider c in collider)
            {
                if (c.tag.Equals("Coin"))
                {
                   c.GetComponent<CoinMoveController>().isCanMove = true;
                }
            }
        }
    }
    void OnTriggerEnter(Collider other) {
        if (other.tag.Equals("Magnet"))
        {
            isMagnet = true;
            Destroy(other.gameObject);
        }
    }

}
