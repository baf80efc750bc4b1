/*
 * Keeps a point total on screen and in Doll.tofuPoints, recomputed every frame from a base
 * captured in Start plus bonuses from Doll's vital values. Start copies Doll.tofuPoints into the
 * static savedTofuPoints, and Update rebuilds the total from that base each frame, so bonuses are
 * not stacked across frames. Main keeps this component and the TofuPointsBG object alive across
 * scene loads and finds the text object.
 */
using System;
using UnityEngine;


[System.Serializable]
public class TofuPoints : MonoBehaviour
{
    public Doll d;
    public Utilities u;
    public XMLLoad x;
    public GameObject background;
    public GameObject points;
    public int tofuPoints;
    public static int savedTofuPoints;

    public TofuPoints()
    {
        this.d = new Doll();
        this.u = new Utilities();
        this.x = new XMLLoad();
    }

    public virtual void Start()
    {
        var d = new Doll();
        savedTofuPoints = Doll.tofuPoints;
        // Needs points to be set already, either in the inspector or by Main.
        this.points.guiText.material.color = new Color(0.784f, 1, 0.537f);
    }

    public virtual void Update()
    {

        this.tofuPoints = savedTofuPoints;
        // vital9 adds itself capped at 12; vital9 = 20 adds 12.
        this.tofuPoints += Mathf.Min(Doll.vital9, 12);
        // vital1 to vital6 need exact equality with their maximum, vital7 must be at or below its
        // value and vital8 at or above; each adds 2, and vital9 at or above its value adds 10.
        if (Doll.vital1 == Doll.vital1MaxLength) this.tofuPoints += 2;
        if (Doll.vital2 == Doll.vital2MaxLength) this.tofuPoints += 2;
        if (Doll.vital3 == Doll.vital3MaxLength) this.tofuPoints += 2;
        if (Doll.vital4 == Doll.vital4MaxLength) this.tofuPoints += 2;
        if (Doll.vital5 == Doll.vital5MaxLength) this.tofuPoints += 2;
        if (Doll.vital6 == Doll.vital6MaxLength) this.tofuPoints += 2;
        if (Doll.vital7 <= Doll.vital7MaxLength) this.tofuPoints += 2;
        if (Doll.vital8 >= Doll.vital8MaxLength) this.tofuPoints += 2;
        if (Doll.vital9 >= Doll.vital9MaxLength) this.tofuPoints += 10;

        // An extra 6 when all eight vital1–vital8 conditions hold; vital9 is not needed. With
        // vital9 at 15 and at or above its value, the bonus is 12 + 16 + 10 + 6 = 44.
        if (Doll.vital1 == Doll.vital1MaxLength && Doll.vital2 == Doll.vital2MaxLength && Doll.vital3 == Doll.vital3MaxLength && Doll.vital4 == Doll.vital4MaxLength && Doll.vital5 == Doll.vital5MaxLength && Doll.vital6 == Doll.vital6MaxLength && Doll.vital7 <= Doll.vital7MaxLength && Doll.vital8 >= Doll.vital8MaxLength) this.tofuPoints += 6;

        // N0 gives whole numbers with group separators, such as "1,234" in cultures that use a
        // comma.
        this.points.guiText.text = this.tofuPoints.ToString("N0");
        Doll.tofuPoints = this.tofuPoints;
    }

    public virtual void Main()
    {
        DontDestroyOnLoad(this);
        this.background = GameObject.Find("TofuPointsBG");
        DontDestroyOnLoad(this.background);
        this.points = GameObject.Find("TofuPoints");
    }
}
