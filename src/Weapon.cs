/*
 * Sets up the look of a weapon attached to a character and applies its hits. Start picks the rope
 * material and either keeps this object's own sphere as the weapon or hides it and spawns a model
 * from GameManager.WeaponTypes, chosen at random for others and from the saved selections for the
 * Player. OnCollisionEnter pushes and scores hits on other objects tagged wanjia. Failing that, it
 * breaks an object tagged jianzhu when WeaponLevel reaches its tier, and it reports each result
 * through GameManager.AddScore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Weapon : MonoBehaviour
{
    /// <summary>
    /// Owner of this weapon; touching it does not count as a hit, and it receives the score.
    /// </summary>
    public GameObject parent;
    public GameObject HitEffect;
    public int WeaponLevel = 1;
    // Update is called once per frame
    void Update()
    {
    }
    void Start()
    {
        // Characters other than the object named Player get random looks; the Player's come from
        // SelectedSkin and SelectedWeapon.
        if (parent.name != "Player")
        {
            gameObject.transform.parent.Find("Obi Rope").GetComponent<MeshRenderer>().material = GameManager.gameManager.Materials[Random.Range(0, GameManager.gameManager.Materials.Length)];
            // Integer Random.Range gives 0 to 4, so one in five of the others keeps the plain
            // sphere.
            if (Random.Range(0, 5) == 0)
            {
                gameObject.GetComponent<SphereCollider>().enabled = true;
                gameObject.GetComponent<MeshRenderer>().enabled = true;
                // Child models are removed in every branch so that only the chosen look remains.
                foreach (Transform i in gameObject.transform)
                {
                    Destroy(i.gameObject);
                }
            }
            else
            {
                gameObject.GetComponent<SphereCollider>().enabled = false;
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                foreach (Transform i in gameObject.transform)
                {
                    Destroy(i.gameObject);
                }
                // Integer Random.Range excludes the top, so index runs from 0 to Length - 1.
                int index = Random.Range(0, GameManager.gameManager.WeaponTypes.Length);
                GameObject model = Instantiate(GameManager.gameManager.WeaponTypes[index], gameObject.transform.position, GameManager.gameManager.WeaponTypes[index].transform.rotation);
                // Setting parent keeps the world pose, so the local position and rotation are then
                // replaced with the prefab's own values, placing the model relative to this weapon
                // as the prefab has it.
                model.transform.parent = gameObject.transform;
                model.transform.localPosition = GameManager.gameManager.WeaponTypes[index].transform.localPosition;
                model.transform.localRotation = GameManager.gameManager.WeaponTypes[index].transform.localRotation;
            }
        }
        else
        {
            gameObject.transform.parent.Find("Obi Rope").GetComponent<MeshRenderer>().material = GameManager.gameManager.Materials[GameManager.gameManager.SelectedSkin];
            // SelectedWeapon 0 means the built-in sphere; any higher value n picks WeaponTypes[n -
            // 1], so 3 uses WeaponTypes[2].
            if (GameManager.gameManager.SelectedWeapon == 0)
            {
                gameObject.GetComponent<SphereCollider>().enabled = true;
                gameObject.GetComponent<MeshRenderer>().enabled = true;
                foreach (Transform i in gameObject.transform)
                {
                    Destroy(i.gameObject);
                }
            }
            else
            {
                gameObject.GetComponent<SphereCollider>().enabled = false;
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                foreach (Transform i in gameObject.transform)
                {
                    Destroy(i.gameObject);
                }
                GameObject model = Instantiate(GameManager.gameManager.WeaponTypes[GameManager.gameManager.SelectedWeapon - 1], gameObject.transform.position, GameManager.gameManager.WeaponTypes[GameManager.gameManager.SelectedWeapon - 1].transform.rotation);
                model.transform.parent = gameObject.transform;
                model.transform.localPosition = GameManager.gameManager.WeaponTypes[GameManager.gameManager.SelectedWeapon - 1].transform.localPosition;
                model.transform.localRotation = GameManager.gameManager.WeaponTypes[GameManager.gameManager.SelectedWeapon - 1].transform.localRotation;
            }
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        // Any character tagged wanjia other than the Player has ShouldLevelRotation turned off,
        // even this weapon's own parent and whether or not the hit counts below.
        if (collision.collider.gameObject.tag == "wanjia" && collision.collider.gameObject.name != "Player")
        {
            collision.collider.gameObject.GetComponent<ChaseAgent>().ShouldLevelRotation = false;
        }
        if (collision.collider.gameObject != parent && collision.collider.gameObject.tag == "wanjia")
        {
            if (GameManager.gameManager.SoundOn)
            {
                collision.collider.gameObject.GetComponent<AudioSource>().Play();
            }
            if (collision.collider.gameObject.GetComponent<ChaseAgent>() != null)
                collision.collider.gameObject.GetComponent<ChaseAgent>().ShouldLevelRotation = false;
            // The impulse points from the weapon to the hit object and is not normalized, so it
            // grows with distance: an object 2 units away along x gets (20, 3, 0), with the
            // constant 3 adding lift.
            Vector3 toOtherPosition = collision.collider.gameObject.transform.position - gameObject.transform.position;
            collision.collider.gameObject.GetComponent<Rigidbody>().AddForce(toOtherPosition * 10 + new Vector3(0, 3, 0), ForceMode.Impulse);
            GameObject effect = Instantiate(HitEffect, collision.collider.gameObject.transform.position, HitEffect.transform.rotation);
            Destroy(effect, 10);
            // The owner gets AddScore +10 and the hit object -10.
            GameManager.gameManager.AddScore(parent, 10);
            GameManager.gameManager.AddScore(collision.collider.gameObject, -10);
        }
        else
        {
            // A building breaks only if WeaponLevel is at least its CurrentTier, cast to int.
            if (collision.collider.gameObject.tag == "jianzhu" && WeaponLevel >= (int)collision.collider.gameObject.GetComponent<BlockLevel>().CurrentTier)
            {
                // The building sound depends on SoundOn, as the rival-hit sound above does.
                if (GameManager.gameManager.SoundOn)
                {
                    // This sound plays from the owner's AudioSource, while a hit on a wanjia
                    // object plays that object's own.
                    parent.gameObject.GetComponent<AudioSource>().Play();
                }
                // This branch is reached when the other object is the parent or is not tagged
                // wanjia. Destroy is deferred to the end of the frame, so the object's position
                // can still be read below to place the effect.
                Destroy(collision.collider.gameObject);
                // The coroutine runs on this weapon and calls DestroyImmediate on the same object
                // 0.1 seconds later.
                StartCoroutine(DestroyLater(collision.collider.gameObject));
                GameObject effect = Instantiate(HitEffect, collision.collider.gameObject.transform.position, HitEffect.transform.rotation);
                Destroy(effect, 10);
                // A broken object is worth 1 point to the owner, against 10 for a hit on a wanjia
                // object.
                GameManager.gameManager.AddScore(parent, 1);
            }
        }
    }
    IEnumerator DestroyLater(GameObject target)
    {
        yield return new WaitForSeconds(0.1F);
        DestroyImmediate(target);

    }
}
