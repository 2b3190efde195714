/*
 * Scatters random weather prefabs as children of this object, once at start and then in repeated
 * bursts. Each piece is destroyed after a random delay.
 */
using UnityEngine;

public class WeatherSpawner : MonoBehaviour
{
    public GameObject[] weatherPrefabs;
    public float spawnTimer;//天气计时
    public int spawnCount;//触发天气个数
    void Start()
    {
        //生成第一批，根据数量生成随机位置的天气
        spawnCount = Random.Range(0, 50);
        for (int i = 0; i < spawnCount; i++)
        {
            int index = Random.Range(0, weatherPrefabs.Length);
            // X and Z fall between -260 and 160, while Y and rotation come from the prefab. The
            // integer Range calls give 0 to 49 pieces and a lifetime of 10 to 99 seconds.
            GameObject weather = Instantiate(weatherPrefabs[index], new Vector3(Random.Range(-260f, 160f), weatherPrefabs[index].transform.position.y, Random.Range(-260f, 160f)), weatherPrefabs[index].gameObject.transform.rotation);
            Destroy(weather, Random.Range(10, 100));
            weather.transform.parent = gameObject.transform;
        }
    }
    public float spawnInterval = 50f;//触发间隔，随机0~100
    void Update()
    {
        // The timer grows by 0.1 per frame, not per second, so the default interval of 50 takes
        // 500 frames. A new interval of 0 makes the next frame spawn again.
        spawnTimer+=0.1f;
        if (spawnTimer >= spawnInterval)
        {
            spawnTimer = 0;
            spawnInterval = Random.Range(0, 100);
            spawnCount = Random.Range(0, 50);
            for (int i = 0; i < spawnCount; i++)
            {
                int index = Random.Range(0, weatherPrefabs.Length);
                GameObject weather = Instantiate(weatherPrefabs[index], new Vector3(Random.Range(-260f, 160f), weatherPrefabs[index].transform.position.y, Random.Range(-260f, 160f)), weatherPrefabs[index].gameObject.transform.rotation);
                weather.transform.parent = gameObject.transform;
                Destroy(weather, Random.Range(10, 100));
            }
        }
    }
}
