using UnityEngine;

public class DetectionZone : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Entering clears IsInZone and exiting sets it, so true means the collider is outside this
    /// trigger, where PointDeductor deducts points.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PointDeductor>() != null)
        {
            other.GetComponent<PointDeductor>().IsInZone = false;
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<PointDeductor>() != null)
        {
            other.GetComponent<PointDeductor>().IsInZone = true;
        }
    }
}
