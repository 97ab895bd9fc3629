/*
 * Per-gun stats that Player_Shooting copies when it starts and on each weapon switch; both damage
 * bounds are inclusive.
 */
using UnityEngine;

public class GunScript : MonoBehaviour
{
    public bool isSelectable;
    public bool isZoomAvaialble;
    public int range = 100;
    public int minDamage;
    public int maxDamage;
    public float coolDownTime;
    public float muzzleFlashTime;
    public ParticleSystem fireParticles;
    public ParticleSystem bulletTrail;
    public Sprite myIcon;
}
