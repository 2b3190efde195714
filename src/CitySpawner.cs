/*
 * Retargets every AI unit now and then, choosing between players and buildings. Start stores the
 * children of the object named "Scene" in buildings. FixedUpdate then waits a random 5 to 10
 * second interval and, with even odds, either sends each unit after a random entry of
 * GameManager's wanjia list or after the nearest building it qualifies for. The PointDeductor
 * IsInZone flag on units, players and buildings steers the choices, and the object named "zxc" is
 * the fallback target.
 */
using UnityEngine;

public class CitySpawner : MonoBehaviour
{
    public GameObject[] buildings = new GameObject[1239];//所有建筑
    public GameObject[] aiUnits;//所有ai

    public float targetIntervalSeconds;//切换目标间隔
    public float intervalTimer;//切换目标计时

    void Start()
    {
        int i = 0;
       //将所有建筑存入buildings[]
        foreach (Transform t in GameObject.Find("Scene").transform)
        {
            // Children are stored in hierarchy order from index 0. Slots past the child count stay
            // null, and the building scan skips them.
            buildings[i] =t.gameObject;
            i++;
        }
    }
    void FixedUpdate()
    {
        //判断游戏状态，只有游戏未结束才会一定时间更换攻击目标
        if (!GameManager.gameManager.GameEnded)//若游戏未结束
        {
            intervalTimer+=Time.fixedDeltaTime;//计数，控制间隔更换
            // targetIntervalSeconds starts at its inspector value, so with 0 the first retarget
            // happens on the first fixed step.
            if(intervalTimer>= targetIntervalSeconds)//当大于间隔
            {
                //重新随机切换间隔，最小5，最大10
                targetIntervalSeconds = Random.Range(5f, 10f);
                intervalTimer = 0;
                if (Random.Range(0, 2) == 1)//随机一半的概率执行攻击随机目标
                {
                    for (int i = 0; i < aiUnits.Length; i++)
                    {
                        // A unit whose own IsInZone flag is set draws a player only in the
                        // one-in-three case and otherwise gets "zxc". Other units always draw a
                        // player.
                        if (aiUnits[i].GetComponent<PointDeductor>().IsInZone)//AI当前处于控制状态
                        {
                            if(Random.Range(0,3)==0)//三分之一概率攻击随机玩家
                            {
                                int pick = 0; int tries = 0;
                                // Draws repeat while the picked player's IsInZone is set. tries
                                // counts each draw, so the sixth draw is overwritten with "zxc"
                                // and the loop ends. This caps the search at six picks even when
                                // every player is in zone.
                                do
                                {
                                    pick = Random.Range(0, GameManager.gameManager.wanjia.Length);
                                    aiUnits[i].GetComponent<ChaseAgent>().CurrentTarget = GameManager.gameManager.wanjia[pick];
                                    tries++;
                                    if (tries > 5)
                                    {
                                        aiUnits[i].GetComponent<ChaseAgent>().CurrentTarget = GameObject.Find("zxc").gameObject;
                                        break;
                                    }//避免死循环
                                }
                                while (GameManager.gameManager.wanjia[pick].GetComponent<PointDeductor>().IsInZone);
                            }
                            else
                            {
                                aiUnits[i].GetComponent<ChaseAgent>().CurrentTarget = GameObject.Find("zxc").gameObject;
                            }
                           
                        }
                        else
                        {
                            int pick = 0; int tries = 0;
                            do
                            {
                                pick = Random.Range(0, GameManager.gameManager.wanjia.Length);
                                aiUnits[i].GetComponent<ChaseAgent>().CurrentTarget = GameManager.gameManager.wanjia[pick];
                                tries++;
                                if (tries > 5)
                                {
                                    aiUnits[i].GetComponent<ChaseAgent>().CurrentTarget = GameObject.Find("zxc").gameObject;
                                    break;
                                }//避免死循环
                            }
                            while (GameManager.gameManager.wanjia[pick].GetComponent<PointDeductor>().IsInZone);
                        }
                    }
                }
                else//逐个查看所有建筑，选择等级小于等于怪物武器等级且处于未控制状态的最近建筑作为目标
                {
                    int buildingCount = 0;//计数建筑数量
                    for (int i = 0; i < aiUnits.Length; i++)
                        {
                            // This reset means the first qualifying building always passes the
                            // distance test. A unit that finds no qualifying building is left with
                            // a null target.
                            aiUnits[i].GetComponent<ChaseAgent>().MaxDistance = 100000;//重置最近建筑距离
                            aiUnits[i].GetComponent<ChaseAgent>().CurrentTarget =null ;
                        }
                        for (int i = 0; i < buildings.Length; i++)
                        {
                        // Every non-null building not in zone is counted, whatever its tag or tier.
                        if (buildings[i] != null && !buildings[i].GetComponent<PointDeductor>().IsInZone)
                        {
                            //检查每个怪物与该建筑
                            buildingCount++;
                            for (int j = 0; j < aiUnits.Length; j++)
                            {
                                // A building qualifies for a unit only when its tier is at most
                                // the level of the Weapon on the unit's FollowTarget and its tag
                                // is "jianzhu". Because the distance test uses <=, a building at
                                // exactly the current best distance replaces it, so ties go to the
                                // later index.
                                if((int)buildings[i].GetComponent<BlockLevel>().CurrentTier <=aiUnits[j].GetComponent<ChaseAgent>().FollowTarget.GetComponent<Weapon>().WeaponLevel && buildings[i].tag == "jianzhu" && Vector3.Distance(aiUnits[j].GetComponent<ChaseAgent>().gameObject.transform.position, buildings[i].transform.position)<= aiUnits[j].GetComponent<ChaseAgent>().MaxDistance )
                                {
                                    // Shrinking MaxDistance to this distance turns the scan into a
                                    // running minimum. For example, buildings at 40, 25 and 30
                                    // units leave the unit targeting the one at 25.
                                    aiUnits[j].GetComponent<ChaseAgent>().MaxDistance = Vector3.Distance(aiUnits[j].GetComponent<ChaseAgent>().gameObject.transform.position, buildings[i].transform.position);
                                    //AI目标等于建筑
                                    aiUnits[j].GetComponent<ChaseAgent>().CurrentTarget = buildings[i].gameObject;
                                }
                            }

                        }
                     }
                   //如果建筑数量小于5栋，则攻击玩家
                    if (buildingCount < 5)
                    {
                        // When fewer than five buildings are out of zone, every unit's building
                        // result is overwritten by a random player draw, with the same six-pick
                        // cap and "zxc" fallback.
                        for (int i = 0; i < aiUnits.Length; i++)
                        {
                            int pick = 0; int tries = 0;
                            do
                            {
                                pick = Random.Range(0, GameManager.gameManager.wanjia.Length);
                                aiUnits[i].GetComponent<ChaseAgent>().CurrentTarget = GameManager.gameManager.wanjia[pick];
                                tries++;
                                if (tries > 5)
                                {
                                    aiUnits[i].GetComponent<ChaseAgent>().CurrentTarget = GameObject.Find("zxc").gameObject;
                                    break;
                                }//避免死循环
                            }
                            while (GameManager.gameManager.wanjia[pick].GetComponent<PointDeductor>().IsInZone);
                        }
                    }

                }
            }
        }
    }
}
