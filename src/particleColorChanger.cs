/*
 * Copies each entry's gradient into the color-over-lifetime module of every particle system in
 * that entry. It does this every frame and, through ExecuteInEditMode, in the editor as well, so
 * gradient edits show without entering play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class particleColorChanger : MonoBehaviour
{
    [System.Serializable]
    public class colorChange
    {
        public string Name;
        public ParticleSystem[] colored_ParticleSystem;
        public Gradient customer_Gradient;
    }

    public colorChange[] colorChangeList;


   
    void Update()
    {

        for (int i = 0; i < colorChangeList.Length; i++)
        {

            for (int j = 0; j < colorChangeList[i].colored_ParticleSystem.Length; j++)
        {
            // The module value is a handle onto its particle system, so setting color on this
            // local copy changes the system.
            var col = colorChangeList[i].colored_ParticleSystem[j].colorOverLifetime;
            col.color = colorChangeList[i].customer_Gradient;
        }

        }
    }
}
