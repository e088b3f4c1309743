/*
 * Replays a particle effect at a gun transform whenever the public isFire flag is set, then stops
 * each child system once it is halfway through its duration. Update consumes the flag, places and
 * restarts the effect, and checks the running systems on every frame.
 */
using UnityEngine;

public class TestShot : MonoBehaviour
{	//火箭发射
public GameObject bullet;
public GameObject particle;
private GameObject bulletObj;
    public bool isFire;
    public Transform gunPos;
public float speed = 1f;

    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        if (isFire)
        {
            // Clearing the flag first means each time it is set fires exactly once.
            isFire = false;
            // The effect sits 0.7 units past the gun along world z and copies its rotation.
            particle.transform.position = new Vector3(gunPos.position.x, gunPos.position.y, gunPos.position.z + 0.7f);
            particle.transform.eulerAngles = gunPos.eulerAngles;
            particle.SetActive(true);
            PlayParticles(particle);
        }
        if (particle != null)
        {
            isPlayParticles(particle);
        }
    }

    private void isPlayParticles(GameObject _obj)
    {
        // use GetComponentsInChildren to iterate through an array of all the child particle systems.
        ParticleSystem[] systems = _obj.GetComponentsInChildren<ParticleSystem>();

        // iterate through each and every child particle system.
        foreach (ParticleSystem system in systems)
        {
            // if a system is playing, and the particle time is >half duration, stop it.
            if (system.isPlaying && system.time > system.duration * 0.5f)
            {
                system.Stop();
            }
        }
    }

    private void PlayParticles(GameObject _obj)
    {
        // use GetComponentsInChildren to iterate through an array of all the child particle systems.
        ParticleSystem[] systems = _obj.GetComponentsInChildren<ParticleSystem>();

        // restart each and every child particle system.
        foreach (ParticleSystem system in systems)
        {
            // Stop and Clear run before Play, so an effect still running from the last shot
            // restarts from the beginning with no leftover particles.
            system.Stop();
            system.Clear();
            system.Play();
        }
    }
}
