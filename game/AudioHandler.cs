/*
 * Plays a car's sounds from fourteen AudioSource components on this object, using clips assigned
 * in the Inspector. Start caches the parent CarScript's maxBoost, binds each source by its
 * position in GetComponents, sets loops, volumes and 2D/3D blend, and starts the music plus silent
 * wind-rush and scrape loops. Update then maps the car's speed to one of eight engine bands and
 * calls the matching RPM method, whose flags restart a clip only when the band changes. QBLand and
 * KitAttach are one-shot entry points that play a random clip from fixed index ranges.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioHandler : MonoBehaviour
{
    public virtual void Start()
    {
        // transform.parent must carry a CarScript; its maxBoost becomes the top of the rev scale
        // that Update divides by.
        this.maxBoostedSpeed = this.transform.parent.GetComponent<CarScript>().maxBoost;
        // Binding goes by component order, so the object needs at least fourteen AudioSource
        // components in exactly this order or the indexing below throws; sources assigned in the
        // Inspector are overwritten here.
        AudioSource[] sources = this.gameObject.GetComponents<AudioSource>();
        this.musicSource = sources[0];
        this.engineSource = sources[1];
        this.impactSource = sources[2];
        this.tireSource1 = sources[3];
        this.tireSource2 = sources[4];
        this.cheerSource = sources[5];
        this.boostSource = sources[6];
        this.brakeSource = sources[7];
        this.gearShiftSource = sources[8];
        this.exoKitSource = sources[9];
        this.mach1Source = sources[10];
        this.windRushSource = sources[11];
        this.scrapeSource = sources[12];
        this.raceEndSource = sources[13];
        this.musicLoop = false;
        this.musicSource.bypassEffects = true;
        // music must hold at least one clip; only the first one is started, and loop is not set on
        // this source here.
        this.musicSource.clip = this.music[0];
        this.musicSource.volume = this.musicVolume;
        this.musicSource.Play();
        this.engineSource.loop = true;
        this.engineSource.volume = this.engineVolume;
        // Unity priorities run from 0 (highest) to 256 with 128 as default, so 32 makes impacts
        // less likely to be dropped when voices run short.
        this.impactSource.priority = 32;
        this.impactSource.volume = this.impactVolume;
        this.tireSource1.loop = true;
        this.tireSource2.loop = true;
        this.tireSource1.volume = this.tireVolume;
        this.tireSource2.volume = this.tireVolume;
        // panLevel 0 makes these sources fully 2D, so tire noise plays at the same level wherever
        // the car sits relative to the listener.
        this.tireSource1.panLevel = 0;
        this.tireSource2.panLevel = 0;
        this.brakeSource.loop = true;
        this.gearShiftSource.volume = this.gearShiftVolume;
        this.mach1Source.loop = true;
        this.mach1Source.bypassEffects = true;
        this.windRushSource.loop = true;
        // The wind loop starts now at zero volume so that it only has to be raised later;
        // windRushes needs at least three clips.
        this.windRushSource.volume = 0;
        this.windRushSource.clip = this.windRushes[2];
        this.windRushSource.Play();
        // This evaluates to 0, so the scrape loop also runs silently from the start.
        this.scrapeSource.volume = (this.scrapeVolume * 0);
        this.scrapeSource.loop = true;
        this.scrapeSource.panLevel = 0;
        this.scrapeSource.clip = this.scrapes;
        this.scrapeSource.Play();
        this.raceEndSource.volume = this.raceEndVolume;
    }

    public virtual void Update()
    {
        // Eight equal rev bands from rest to maxBoost; speeds past maxBoost stay in band 7. Only a
        // band whose flag is still true starts its loop, so each band change plays once.
        float speed = this.transform.parent.GetComponent<CarScript>().speed;
        // Example: with maxBoost 200 and speed 110, 110 / 200 * 8 = 4.4 truncates to band 4; speed
        // 250 gives 10, clamped to 7; speed -50 gives -2, clamped to 0.
        int band = Mathf.Clamp((int)(speed / this.maxBoostedSpeed * 8), 0, 7);
        // Only rPM0 starts true, so no engine clip plays until the car is first seen in band 0.
        if (band == 0 && this.rPM0) { this.RPM0(); }
        else if (band == 1 && this.rPM1) { this.RPM1(); }
        else if (band == 2 && this.rPM2) { this.RPM2(); }
        else if (band == 3 && this.rPM3) { this.RPM3(); }
        else if (band == 4 && this.rPM4) { this.RPM4(); }
        else if (band == 5 && this.rPM5) { this.RPM5(); }
        else if (band == 6 && this.rPM6) { this.RPM6(); }
        else if (band == 7 && this.rPM7) { this.RPM7(); }
    }

    /// <summary>
    /// Switches the looping engine source to clip 0 and restarts it, then clears its own flag and
    /// sets the other seven; RPM1 to RPM7 follow the same pattern with their own index, so engine
    /// needs at least eight clips.
    /// </summary>
    public virtual void RPM0()
    {
        this.engineSource.clip = this.engine[0];
        this.engineSource.Play();
        this.rPM0 = false;
        this.rPM1 = true;
        this.rPM2 = true;
        this.rPM3 = true;
        this.rPM4 = true;
        this.rPM5 = true;
        this.rPM6 = true;
        this.rPM7 = true;
    }

    public virtual void RPM1()
    {
        this.engineSource.clip = this.engine[1];
        this.engineSource.Play();
        this.rPM0 = true;
        this.rPM1 = false;
        this.rPM2 = true;
        this.rPM3 = true;
        this.rPM4 = true;
        this.rPM5 = true;
        this.rPM6 = true;
        this.rPM7 = true;
    }

    public virtual void RPM2()
    {
        this.engineSource.clip = this.engine[2];
        this.engineSource.Play();
        this.rPM0 = true;
        this.rPM1 = true;
        this.rPM2 = false;
        this.rPM3 = true;
        this.rPM4 = true;
        this.rPM5 = true;
        this.rPM6 = true;
        this.rPM7 = true;
    }

    public virtual void RPM3()
    {
        this.engineSource.clip = this.engine[3];
        this.engineSource.Play();
        this.rPM0 = true;
        this.rPM1 = true;
        this.rPM2 = true;
        this.rPM3 = false;
        this.rPM4 = true;
        this.rPM5 = true;
        this.rPM6 = true;
        this.rPM7 = true;
    }

    public virtual void RPM4()
    {
        this.engineSource.clip = this.engine[4];
        this.engineSource.Play();
        this.rPM0 = true;
        this.rPM1 = true;
        this.rPM2 = true;
        this.rPM3 = true;
        this.rPM4 = false;
        this.rPM5 = true;
        this.rPM6 = true;
        this.rPM7 = true;
    }

    public virtual void RPM5()
    {
        this.engineSource.clip = this.engine[5];
        this.engineSource.Play();
        this.rPM0 = true;
        this.rPM1 = true;
        this.rPM2 = true;
        this.rPM3 = true;
        this.rPM4 = true;
        this.rPM5 = false;
        this.rPM6 = true;
        this.rPM7 = true;
    }

    public virtual void RPM6()
    {
        this.engineSource.clip = this.engine[6];
        this.engineSource.Play();
        this.rPM0 = true;
        this.rPM1 = true;
        this.rPM2 = true;
        this.rPM3 = true;
        this.rPM4 = true;
        this.rPM5 = true;
        this.rPM6 = false;
        this.rPM7 = true;
    }

    /// <summary>
    /// Band 7 also takes every speed above maxBoost, so the top clip keeps looping without
    /// restarting however fast the car goes.
    /// </summary>
    public virtual void RPM7()
    {
        this.engineSource.clip = this.engine[7];
        this.engineSource.Play();
        this.rPM0 = true;
        this.rPM1 = true;
        this.rPM2 = true;
        this.rPM3 = true;
        this.rPM4 = true;
        this.rPM5 = true;
        this.rPM6 = true;
        this.rPM7 = false;
    }

    public virtual void QBLand()
    {
        // Pan 0 centres the sound and panLevel 1 makes it fully 3D; these settings and the volume
        // stay on impactSource for later sounds.
        this.impactSource.pan = 0;
        this.impactSource.panLevel = 1;
        this.impactSource.volume = this.quickBoostLandVolume;
        // Random.Range with int arguments excludes the maximum, so this picks index 4 to 7, and
        // quickBoost needs at least eight clips.
        this.impactSource.PlayOneShot(this.quickBoost[UnityEngine.Random.Range(4, 8)]);
    }

    public virtual void KitAttach()
    {
        this.exoKitSource.volume = this.exoKitAttachVolume;
        // This picks index 6 or 7, so exoKits needs at least eight clips; the volume set above
        // stays for later one-shots from this source.
        this.exoKitSource.PlayOneShot(this.exoKits[UnityEngine.Random.Range(6, 8)]);
    }

    public GameObject hud;
    private float volumeMultiplier = 1f;
    private float maxBoostedSpeed;
    /// <summary>
    /// Cave_ReverbZone reads this in its Start as the default music level.
    /// </summary>
    internal float musicVolume;
    public float musicVolumeActual = 1f;
    public float engineVolume = 0.4f;
    public float impactVolume = 0.4f;
    public float tireVolumeActual = 0.4f;
    private float tireVolume;
    public float tirePitch = 1f;
    public float cheerVolume = 0.4f;
    public float boostChargeVolume = 1f;
    public float boostBangVolume = 1f;
    public float boostLoopVolume = 0.4f;
    public float boostFadeoutVolume = 1f;
    public float brakeVolume = 0.4f;
    public float gearShiftVolume = 0.4f;
    public float exoKitCallinVolume = 0.5f;
    public float exoKitAttachVolume = 0.25f;
    public float mach1GhostVolume = 1f;
    public float mach1BuildupVolume = 1f;
    public float mach1BoomVolume = 1f;
    public float breathingVolume = 1f;
    public float quickBoostVolume = 1f;
    public float quickBoostLandVolume = 1f;
    public float windRushVolume = 0.5f;
    public float landingVolume = 1f;
    public float maximumTirePan = 1f;
    public float quickBoostPanLevel = 0.25f;
    public float enginePitchDownLimit = 0.25f;
    public float engineRedlinePitch = 1.25f;
    public float scrapeVolume = 0.5f;
    public float raceEndVolume = 0.75f;
    private int lastExoKit;
    /// <summary>
    /// A band flag is true when entering that band should restart the engine loop; the current
    /// band's flag is false.
    /// </summary>
    private bool rPM0 = true;
    private bool rPM1;
    private bool rPM2;
    private bool rPM3;
    private bool rPM4;
    private bool rPM5;
    private bool rPM6;
    private bool rPM7;
    private bool impacted;
    private bool currentlySlowed;
    private bool boostLoop;
    private bool atMach1;
    private bool mach1Buildup;
    private bool useQB;
    private bool isBreathing;
    private bool sanicBoom;
    private bool isAirborne;
    private bool musicLoop = true;
    internal bool inCave;
    private bool isScraping;
    private int endPos;
    public AudioSource musicSource;
    public AudioSource engineSource;
    public AudioSource impactSource;
    public AudioSource tireSource1;
    public AudioSource tireSource2;
    public AudioSource cheerSource;
    public AudioSource boostSource;
    public AudioSource brakeSource;
    public AudioSource gearShiftSource;
    public AudioSource exoKitSource;
    public AudioSource mach1Source;
    public AudioSource windRushSource;
    public AudioSource scrapeSource;
    public AudioSource raceEndSource;
    public AudioClip[] music;
    public AudioClip[] engine;
    public AudioClip[] impacts;
    public AudioClip[] tires;
    public AudioClip[] cheers;
    public AudioClip[] boosts;
    public AudioClip brake;
    public AudioClip[] gearShifts;
    public AudioClip[] exoKits;
    public AudioClip[] mach1;
    public AudioClip[] quickBoost;
    public AudioClip[] windRushes;
    public AudioClip[] raceStartAndEnd;
    public AudioClip scrapes;

    /// <summary>
    /// Unity constructs the component before it applies Inspector values. tireVolume and
    /// musicVolume therefore take the initializers 0.4 and 1, not an edited tireVolumeActual or
    /// musicVolumeActual.
    /// </summary>
    public AudioHandler() {
        this.tireVolume = this.tireVolumeActual;
        this.musicVolume = this.musicVolumeActual;
    }

    public virtual void Main()
    {
    }
}
