/*
 * Fires bullet copies forward while Fire1 is held, with a cooldown shortened by the weapon level
 * of the object named Player, looked up once on Start.
 */
using System;
using UnityEngine;

[Serializable]
public class Shooting : MonoBehaviour
{
	public Rigidbody bullet;
	public float speed = 10.0f;
	public float fireRate = 0.5f;

    private float nextFire;
    private PlayerBehaviour playerBehaviour;
	
	public virtual void Start() {
        playerBehaviour = (PlayerBehaviour)GameObject.Find("Player").GetComponent(typeof(PlayerBehaviour));
    }
	
	public virtual void Fire() {
		Rigidbody laser = (Rigidbody) Instantiate(bullet, transform.position, transform.rotation);
		laser.velocity = transform.forward * speed;
		audio.Play();
	}
	
	public virtual void Update() {
        if (Input.GetButton ("Fire1") && Time.time > nextFire) {
        	Fire();
            float weap = playerBehaviour.weaponLevel;
            // Example: fireRate 0.5 and weapon level 2 give 0.3 seconds between shots.
            nextFire = Time.time + fireRate - weap / 10;
        }
	}
}
