/*
 * Points UI arrows from the player toward each opponent that ChaseAgent reports as off screen, and
 * hides the arrows of those on screen. It also shows SpecialIndicator toward SpecialTarget while
 * the Player's PointDeductor reports it is in the zone. IndicatorObjects is matched to
 * OtherTransforms by index.
 */
using UnityEngine;

public class EdgeArrows : MonoBehaviour
{
    public Transform PlayerTransform;
    public Transform[] OtherTransforms;
    public GameObject[] IndicatorObjects;
    public Transform SpecialTarget;
    public GameObject SpecialIndicator;
    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < OtherTransforms.Length; i++)
        {
            if (OtherTransforms[i].GetComponent<ChaseAgent>().IsOnScreen)
            {
                IndicatorObjects[i].SetActive(false);
            }
            else
            {
                IndicatorObjects[i].SetActive(true);
                SetOthersAt(PlayerTransform.position,OtherTransforms[i].position,IndicatorObjects[i]);
            }
        }
        if (GameObject.Find("Player").GetComponent<PointDeductor>().IsInZone)
        {
            SpecialIndicator.SetActive(true);
            SetOthersAt(PlayerTransform.position, SpecialTarget.position, SpecialIndicator);
        }
        else
        {
            SpecialIndicator.SetActive(false);
        }
    }
    void SetOthersAt(Vector3 playerPosition, Vector3 otherPosition, GameObject showUI)
    {
        // Projects both positions onto the ground plane, then maps world x,z to screen x,y.
        Vector3 temp = new Vector3(otherPosition.x, 0, otherPosition.z) - new Vector3(playerPosition.x, 0, playerPosition.z);
        temp = new Vector3(temp.x, temp.z, 0);//转换坐标，指示箭头指向
        // Builds a signed angle from screen up. For a target due +x, Angle is 90, the cross
        // product is (0,0,-1) and the sign is -1, so the arrow rotates to -90 and points right.
        float ang = Vector3.Angle(new Vector3(0, 1, 0), temp);  //求玩家与其他玩家间的夹角
        Vector3 normal = Vector3.Cross(new Vector3(0, 1, 0), temp);//向量叉乘将得到法线方向
        ang *= Mathf.Sign(Vector3.Dot(normal, new Vector3(0, 0, 1)));//用于判断方向
        showUI.transform.eulerAngles = new Vector3(0, 0, ang);
        // Pushes the direction past the screen edge, then clamps it 25 pixels inside each
        // half-extent relative to the anchor. For example, at 1920x1080 the length becomes 1910, x
        // is clamped to ±935 and y to ±515.
        temp = temp.normalized * ((Screen.width > Screen.height) ? Screen.width - 10 : Screen.height - 10);
        temp.x = Mathf.Clamp(temp.x, -Screen.width / 2 + 25, Screen.width / 2 - 25);//设定X轴的最大值
        temp.y = Mathf.Clamp(temp.y, -Screen.height / 2 + 25, Screen.height / 2 - 25);//设定Z轴最大值
        showUI.GetComponent<RectTransform>().anchoredPosition3D = temp;
    }
}
