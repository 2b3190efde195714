using UnityEngine;

public class BlockLevel : MonoBehaviour
{
    public Tier CurrentTier = Tier.one;
    // Start is called before the first frame update
    void Start()
    {
 
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Members start at 1, so default(Tier), which is 0, names no member.
    /// </summary>
    public enum Tier
    {
        one = 1,
        two,
        three,
        four
    }
}
