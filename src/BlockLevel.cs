using UnityEngine;

public class BlockLevel : MonoBehaviour
{
    public denji CurrentTier = denji.one;
    // Start is called before the first frame update
    void Start()
    {
 
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Members start at 1, so default(denji), which is 0, names no member.
    /// </summary>
    public enum denji
    {
        one = 1,
        two,
        three,
        four
    }
}
