/*
 * Lays out two scrolling rows of scenery, an upper layer and a middle layer, by reusing a small
 * pool of tk2d sprite GameObjects. Awake fills two tables keyed by segment number, each entry
 * holding a sprite name, an animation name, an offset and a visibility flag. It then places pool
 * slots 1 onward on consecutive segments 12.8 units apart. Reset repeats that layout from the
 * start and also sets up slot 0 from entry 0. After that, each call to StaticUpperObjectUpdate or
 * StaticMiddleObjectUpdate moves the next pool slot (cycling 0 to 3) to the next segment and
 * dresses it from the next table entry. Each layer has its own three counters (segment, pool slot,
 * table entry), and every placement advances all three.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StaticGameObjectManager : MonoBehaviour
{
    /// <summary>
    /// Segment number for the next upper placement. The slot's x is 12.8 times this value plus the
    /// entry's x offset, so starting at 1 puts the first placed segment one width to the right of
    /// the parent's origin.
    /// </summary>
    private int UpperCountPos = 1;

    public GameObject UpperTemp;
    public GameObject MiddleTemp;
    public GameObject LowerTemp;

    /// <summary>
    /// Upper pool. Every element must carry a tk2dSprite and a tk2dSpriteAnimator, because both are
    /// fetched with GetComponent and used without checks. It needs at least as many elements as the
    /// middle pool, because Awake and Reset index both arrays with the same loop bound. It also
    /// needs at least four, because the update methods cycle the slot index through 0..3.
    /// </summary>
    public GameObject[] arrayStatocUpperObject;
    /// <summary>
    /// Middle pool. Its Length alone sets how many slots Awake and Reset lay out in both layers.
    /// </summary>
    public GameObject[] arrayStatocMiddleObject;

    /// <summary>
    /// Pool slot that the next StaticUpperObjectUpdate recycles. Writes go through
    /// _UpperObjectIndex so the value wraps back to 0.
    /// </summary>
    int UpperObjectIndex = 1;
    /// <summary>
    /// Key of the next upperStaticObject entry to use. It moves in step with UpperCountPos, so
    /// segment n shows entry n until the table runs out.
    /// </summary>
    int UpperMapCount = 1;

    /// <summary>
    /// Middle-layer counterparts of the three upper counters, with the same meaning and the same
    /// starting value of 1.
    /// </summary>
    int MiddleCountPos = 1;
    int MiddleObjectIndex = 1;
    int MiddleMapCount = 1;

    /// <summary>
    /// Tables keyed by segment number: after Awake the upper table holds keys 0 to 43 and the
    /// middle table keys 0 to 85. The Dictionary indexer throws KeyNotFoundException for an absent
    /// key, so keys must run without gaps up to the highest map count reached.
    /// </summary>
    Dictionary<int, StaticObject> upperStaticObject;
    Dictionary<int, StaticObject> middlerStaticObject;

    /// <summary>
    /// Wraps the pool slot. Any assigned value of 4 or more becomes 0, so ++ from 3 stores 4, which
    /// becomes 0, and the slot sequence runs 1, 2, 3, 0, 1 and so on. Values below 4, including
    /// negative ones, are stored unchanged.
    /// </summary>
    public int _UpperObjectIndex
    {
        get { return this.UpperObjectIndex; }
        set
        {
            UpperObjectIndex = value;
            if (UpperObjectIndex >= 4)
                UpperObjectIndex = 0;
        }
    }

    /// <summary>
    /// Same wrap as _UpperObjectIndex, applied to the middle layer's own slot counter; the two
    /// cycle independently.
    /// </summary>
    public int _MiddleObjectIndex
    {
        get { return this.MiddleObjectIndex; }
        set
        {
            MiddleObjectIndex = value;
            if (MiddleObjectIndex >= 4)
                MiddleObjectIndex = 0;

        }
    }

    /// <summary>
    /// One table entry. vPos is the offset within its 12.8-wide segment, and bStart decides whether
    /// the slot placed there is shown and given this sprite and animation.
    /// </summary>
    private struct StaticObject
    {
        public bool bStart;
        /// <summary>
        /// AddStaticObject receives a Vector3 and stores it here through Unity's implicit
        /// conversion, which drops z. Placements always build their z as 0.
        /// </summary>
        public Vector2 vPos;
        public int CreateBackgroundIndex, Odrer;
        public string SpriteName;
        public string AnimationName;
    }

    // Use this for initialization
    void Awake()
    {
        // Both tables must exist before the AddStaticObject calls below write into them and before
        // the layout loop reads them.
        upperStaticObject = new Dictionary<int, StaticObject>();
        middlerStaticObject = new Dictionary<int, StaticObject>();

        // Entry 0 has bStart false. Only Reset reads it, to dress slot 0, which Reset then keeps
        // hidden.
        this.AddStaticObject(upperStaticObject, 0, "Obj_Ani_passengership", "Obj_Upper_passengership", new Vector3(0f, 0f, 0f), false);
        this.AddStaticObject(upperStaticObject, 1, "Obj_Ani_balloon", "Obj_Upper_balloon", new Vector3(5f, 2f, 0f), true);
        this.AddStaticObject(upperStaticObject, 2, "Obj_Ani_cargoship", "Obj_Upper_cargoship", new Vector3(0f, 0.16f, 0f), true);
        this.AddStaticObject(upperStaticObject, 3, "Obj_Ani_gundam", "Obj_Upper_gundam_1", new Vector3(0f, 2.52f, 0f), true);
        // Blank entries have empty names, a zero offset and bStart false. A slot assigned to one
        // is moved to its segment and deactivated without SetSprite or Play being called, which
        // leaves a one-segment gap in the row.
        this.AddStaticObject(upperStaticObject, 4, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(upperStaticObject, 5, "Obj_Ani_afternoon_balloon", "Obj_Upper_afternoon_balloon_1", new Vector3(5f, 2f, 0f), true);
        this.AddStaticObject(upperStaticObject, 6, "Obj_Ani_passengership", "Obj_Upper_passengership", new Vector3(0f, 0.16f, 0f), true);
        this.AddStaticObject(upperStaticObject, 7, "Obj_Ani_afternoon_gundam", "Obj_Upper_afternoon_gundam_1", new Vector3(-5f, 2.52f, 0f), true);
        this.AddStaticObject(upperStaticObject, 8, "Obj_Ani_cargoship", "Obj_Upper_cargoship", new Vector3(0f, 0.28f, 0f), true);
        this.AddStaticObject(upperStaticObject, 9, "Obj_Ani_balloon", "Obj_Upper_balloon", new Vector3(0f, 2f, 0f), true);
        this.AddStaticObject(upperStaticObject, 10, "Obj_Ani_passengership", "Obj_Upper_passengership", new Vector3(-10f, 0.16f, 0f), true);
        this.AddStaticObject(upperStaticObject, 11, "Obj_Ani_afternoon_gundam", "Obj_Upper_afternoon_gundam_1", new Vector3(-5f, 2.52f, 0f), true);
        this.AddStaticObject(upperStaticObject, 12, "Obj_Ani_afternoon_cargoship", "Obj_Upper_afternoon_cargoship_1", new Vector3(0f, 0.28f, 0f), true);
        this.AddStaticObject(upperStaticObject, 13, "Obj_Ani_afternoon_balloon", "Obj_Upper_afternoon_balloon_1", new Vector3(0f, 2f, 0f), true);
        this.AddStaticObject(upperStaticObject, 14, "Obj_Ani_gundam", "Obj_Upper_gundam_1", new Vector3(5f, 2.52f, 0f), true);
        this.AddStaticObject(upperStaticObject, 15, "Obj_Ani_balloon", "Obj_Upper_balloon", new Vector3(1f, 2f, 0f), true);
        this.AddStaticObject(upperStaticObject, 16, "Obj_Ani_cargoship", "Obj_Upper_cargoship", new Vector3(0f, 0.28f, 0f), true);
        this.AddStaticObject(upperStaticObject, 17, "Obj_Ani_balloon", "Obj_Upper_balloon", new Vector3(0f, 2f, 0f), true);
        this.AddStaticObject(upperStaticObject, 18, "Obj_Ani_afternoon_passengership", "Obj_Upper_afternoon_passengership_1", new Vector3(10f, 0.16f, 0f), true);
        this.AddStaticObject(upperStaticObject, 19, "Obj_Ani_afternoon_gundam", "Obj_Upper_afternoon_gundam_1", new Vector3(3f, 2.52f, 0f), true);
        this.AddStaticObject(upperStaticObject, 20, "Obj_Ani_afternoon_cargoship", "Obj_Upper_afternoon_cargoship_1", new Vector3(3f, 0.28f, 0f), true);
        this.AddStaticObject(upperStaticObject, 21, "Obj_Ani_afternoon_balloon", "Obj_Upper_afternoon_balloon_1", new Vector3(0f, 2f, 0f), true);
        this.AddStaticObject(upperStaticObject, 22, "Obj_Ani_passengership", "Obj_Upper_passengership", new Vector3(0f, 0.16f, 0f), true);
        this.AddStaticObject(upperStaticObject, 23, "Obj_Ani_gundam", "Obj_Upper_gundam_1", new Vector3(0f, 2.52f, 0f), true);
        this.AddStaticObject(upperStaticObject, 24, "Obj_Ani_cargoship", "Obj_Upper_cargoship", new Vector3(0f, 0.28f, 0f), true);
        this.AddStaticObject(upperStaticObject, 25, "Obj_Ani_balloon", "Obj_Upper_balloon", new Vector3(0f, 2f, 0f), true);
        this.AddStaticObject(upperStaticObject, 26, "Obj_Ani_passengership", "Obj_Upper_passengership", new Vector3(0f, 0.16f, 0f), true);
        this.AddStaticObject(upperStaticObject, 27, "Obj_Ani_gundam", "Obj_Upper_gundam_1", new Vector3(0f, 2.52f, 0f), true);
        this.AddStaticObject(upperStaticObject, 28, "Obj_Ani_cargoship", "Obj_Upper_cargoship", new Vector3(0f, 0.28f, 0f), true);
        this.AddStaticObject(upperStaticObject, 29, "Obj_Ani_balloon", "Obj_Upper_balloon", new Vector3(0f, 2f, 0f), true);
        this.AddStaticObject(upperStaticObject, 30, "Obj_Ani_passengership", "Obj_Upper_passengership", new Vector3(0f, 0.16f, 0f), true);
        this.AddStaticObject(upperStaticObject, 31, "Obj_Ani_gundam", "Obj_Upper_gundam_1", new Vector3(0f, 2.52f, 0f), true);
        this.AddStaticObject(upperStaticObject, 32, "Obj_Ani_cargoship", "Obj_Upper_cargoship", new Vector3(0f, 0.28f, 0f), true);
        this.AddStaticObject(upperStaticObject, 33, "Obj_Ani_gundam", "Obj_Upper_gundam_1", new Vector3(0f, 2.52f, 0f), true);
        this.AddStaticObject(upperStaticObject, 34, "Obj_Ani_cargoship", "Obj_Upper_cargoship", new Vector3(0f, 0.28f, 0f), true);
        this.AddStaticObject(upperStaticObject, 35, "Obj_Ani_balloon", "Obj_Upper_balloon", new Vector3(0f, 2f, 0f), true);
        this.AddStaticObject(upperStaticObject, 36, "Obj_Ani_passengership", "Obj_Upper_passengership", new Vector3(0f, 0.16f, 0f), true);
        this.AddStaticObject(upperStaticObject, 37, "Obj_Ani_gundam", "Obj_Upper_gundam_1", new Vector3(0f, 2.52f, 0f), true);
        this.AddStaticObject(upperStaticObject, 38, "Obj_Ani_cargoship", "Obj_Upper_cargoship", new Vector3(0f, 0.28f, 0f), true);
        this.AddStaticObject(upperStaticObject, 39, "Obj_Ani_balloon", "Obj_Upper_balloon", new Vector3(0f, 2f, 0f), true);
        this.AddStaticObject(upperStaticObject, 40, "Obj_Ani_passengership", "Obj_Upper_passengership", new Vector3(0f, 0.16f, 0f), true);
        this.AddStaticObject(upperStaticObject, 41, "Obj_Ani_gundam", "Obj_Upper_gundam_1", new Vector3(0f, 2.52f, 0f), true);
        this.AddStaticObject(upperStaticObject, 42, "Obj_Ani_cargoship", "Obj_Upper_cargoship", new Vector3(0f, 0.28f, 0f), true);
        // This final key, 43, is the entry StaticUpperObjectUpdate keeps reusing once
        // UpperMapCount runs past the table.
        this.AddStaticObject(upperStaticObject, 43, string.Empty, string.Empty, Vector3.zero, false);

        // Entry 0 of the middle table is the only one Reset places on middle slot 0. Its x has no
        // 12.8 term, so it sits at (0, 1.04).
        this.AddStaticObject(middlerStaticObject, 0, "Obj_Ani_StartBG", "Obj_Middle_startbg_1", new Vector3(0f, 1.04f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 1, "Obj_Ani_cat", "Obj_Middle_cat_1", new Vector3(5f, 1.72f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 2, "Obj_Ani_couple", "Obj_Middle_couple_1", new Vector3(0f, 1.16f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 3, "Obj_Ani_desertisland", "Obj_Middle_desertisland_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 4, "Obj_Ani_afternoon_quarrel", "Obj_Middle_afternoon_quarrel_1", new Vector3(5f, 1.28f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 5, "Obj_Ani_afternoon_submarine", "Obj_Middle_afternoon_submarine_1", new Vector3(2f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 6, "Obj_Ani_afternoon_club", "Obj_Middle_afternoon_club_1", new Vector3(4.6f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 7, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 8, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 9, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 10, "Obj_Ani_climb1", "Obj_Middle_climb_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 11, "Obj_Ani_climb2", "Obj_Middle_climb_2", new Vector3(0f, 0.84f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 12, "Obj_Ani_tomhanks", "Obj_Middle_tomhanks_1", new Vector3(4.48f, 1.15f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 13, "Obj_Ani_afternoon_house", "Obj_Middle_afternoon_house", new Vector3(2.44f, 0.96f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 14, "Obj_Ani_afternoon_octo", "Obj_Middle_afternoon_octo_1", new Vector3(3.5f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 15, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 16, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 17, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 18, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 19, "Obj_Ani_quarrel", "Obj_Middle_quarrel_1", new Vector3(5f, 1.28f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 20, "Obj_Ani_submarine", "Obj_Middle_submarine_1", new Vector3(2f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 21, "Obj_Ani_club", "Obj_Middle_club_1", new Vector3(4.6f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 22, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 23, "Obj_Ani_afternoon_climb1", "Obj_Middle_climb_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 24, "Obj_Ani_afternoon_climb2", "Obj_Middle_climb_2", new Vector3(0f, 0.84f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 25, "Obj_Ani_tomhanks", "Obj_Middle_tomhanks_1", new Vector3(4.48f, 1.15f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 26, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 27, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 28, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 29, string.Empty, string.Empty, Vector3.zero, false);
        this.AddStaticObject(middlerStaticObject, 30, "Obj_Ani_cat", "Obj_Middle_cat_1", new Vector3(7.5f, 1.72f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 31, "Obj_Ani_couple", "Obj_Middle_couple_1", new Vector3(0f, 1.16f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 32, "Obj_Ani_desertisland", "Obj_Middle_desertisland_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 33, "Obj_Ani_quarrel", "Obj_Middle_quarrel_1", new Vector3(0f, 1.28f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 34, "Obj_Ani_submarine", "Obj_Middle_submarine_1", new Vector3(0f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 35, "Obj_Ani_club", "Obj_Middle_club_1", new Vector3(3.6f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 36, "Obj_Ani_house", "Obj_Middle_house", new Vector3(2.44f, 0.96f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 37, "Obj_Ani_tomhanks", "Obj_Middle_tomhanks_1", new Vector3(4.48f, 1.15f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 38, "Obj_Ani_climb1", "Obj_Middle_climb_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 39, "Obj_Ani_climb2", "Obj_Middle_climb_2", new Vector3(0f, 0.84f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 40, "Obj_Ani_octo", "Obj_Middle_octo_1", new Vector3(3.5f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 41, "Obj_Ani_cat", "Obj_Middle_cat_1", new Vector3(7.5f, 1.72f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 42, "Obj_Ani_couple", "Obj_Middle_couple_1", new Vector3(0f, 1.16f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 43, "Obj_Ani_desertisland", "Obj_Middle_desertisland_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 44, "Obj_Ani_quarrel", "Obj_Middle_quarrel_1", new Vector3(0f, 1.28f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 45, "Obj_Ani_submarine", "Obj_Middle_submarine_1", new Vector3(0f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 46, "Obj_Ani_club", "Obj_Middle_club_1", new Vector3(3.6f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 47, "Obj_Ani_house", "Obj_Middle_house", new Vector3(2.44f, 0.96f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 48, "Obj_Ani_tomhanks", "Obj_Middle_tomhanks_1", new Vector3(4.48f, 1.15f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 49, "Obj_Ani_climb1", "Obj_Middle_climb_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 50, "Obj_Ani_climb2", "Obj_Middle_climb_2", new Vector3(0f, 0.84f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 51, "Obj_Ani_octo", "Obj_Middle_octo_1", new Vector3(3.5f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 52, "Obj_Ani_cat", "Obj_Middle_cat_1", new Vector3(7.5f, 1.72f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 53, "Obj_Ani_couple", "Obj_Middle_couple_1", new Vector3(0f, 1.16f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 54, "Obj_Ani_desertisland", "Obj_Middle_desertisland_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 55, "Obj_Ani_quarrel", "Obj_Middle_quarrel_1", new Vector3(0f, 1.28f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 56, "Obj_Ani_submarine", "Obj_Middle_submarine_1", new Vector3(0f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 57, "Obj_Ani_club", "Obj_Middle_club_1", new Vector3(3.6f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 58, "Obj_Ani_house", "Obj_Middle_house", new Vector3(2.44f, 0.96f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 59, "Obj_Ani_tomhanks", "Obj_Middle_tomhanks_1", new Vector3(4.48f, 1.15f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 60, "Obj_Ani_climb1", "Obj_Middle_climb_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 61, "Obj_Ani_climb2", "Obj_Middle_climb_2", new Vector3(0f, 0.84f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 62, "Obj_Ani_octo", "Obj_Middle_octo_1", new Vector3(3.5f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 63, "Obj_Ani_cat", "Obj_Middle_cat_1", new Vector3(7.5f, 1.72f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 64, "Obj_Ani_couple", "Obj_Middle_couple_1", new Vector3(0f, 1.16f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 65, "Obj_Ani_desertisland", "Obj_Middle_desertisland_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 66, "Obj_Ani_quarrel", "Obj_Middle_quarrel_1", new Vector3(0f, 1.28f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 67, "Obj_Ani_submarine", "Obj_Middle_submarine_1", new Vector3(0f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 68, "Obj_Ani_club", "Obj_Middle_club_1", new Vector3(3.6f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 69, "Obj_Ani_house", "Obj_Middle_house", new Vector3(2.44f, 0.96f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 70, "Obj_Ani_tomhanks", "Obj_Middle_tomhanks_1", new Vector3(4.48f, 1.15f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 71, "Obj_Ani_climb1", "Obj_Middle_climb_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 72, "Obj_Ani_climb2", "Obj_Middle_climb_2", new Vector3(0f, 0.84f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 73, "Obj_Ani_octo", "Obj_Middle_octo_1", new Vector3(3.5f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 74, "Obj_Ani_cat", "Obj_Middle_cat_1", new Vector3(7.5f, 1.72f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 75, "Obj_Ani_couple", "Obj_Middle_couple_1", new Vector3(0f, 1.16f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 76, "Obj_Ani_desertisland", "Obj_Middle_desertisland_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 77, "Obj_Ani_quarrel", "Obj_Middle_quarrel_1", new Vector3(0f, 1.28f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 78, "Obj_Ani_submarine", "Obj_Middle_submarine_1", new Vector3(0f, 1.12f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 79, "Obj_Ani_club", "Obj_Middle_club_1", new Vector3(3.6f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 80, "Obj_Ani_house", "Obj_Middle_house", new Vector3(2.44f, 0.96f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 81, "Obj_Ani_tomhanks", "Obj_Middle_tomhanks_1", new Vector3(4.48f, 1.15f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 82, "Obj_Ani_climb1", "Obj_Middle_climb_1", new Vector3(0f, 0.76f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 83, "Obj_Ani_climb2", "Obj_Middle_climb_2", new Vector3(0f, 0.84f, 0f), true);
        this.AddStaticObject(middlerStaticObject, 84, "Obj_Ani_octo", "Obj_Middle_octo_1", new Vector3(3.5f, 1.12f, 0f), true);
        // This final key, 85, is the entry StaticMiddleObjectUpdate keeps reusing once
        // MiddleMapCount runs past the table.
        this.AddStaticObject(middlerStaticObject, 85, string.Empty, string.Empty, Vector3.zero, false);

        // 조형물 첫번째 것은 길이측정을 위한 것이라서 pass 한다.
        for (int nIndex = 1; nIndex < arrayStatocMiddleObject.Length; ++nIndex)
        {
            // 상층부 만들어준다.
            if (upperStaticObject[nIndex].bStart)
            {
                // The visibility test reads entry nIndex while the data comes from entry
                // UpperMapCount. Both start at 1 and step together in this loop, so they name the
                // same entry. Example: on the first pass, CountPos 1 and entry 1 with offset (5,
                // 2) give localPosition (17.8, 2, 0). On the second pass, entry 2 with offset (0,
                // 0.16) lands at (25.6, 0.16, 0).
                this.arrayStatocUpperObject[nIndex].transform.localPosition = new Vector3(12.8f * UpperCountPos + this.upperStaticObject[UpperMapCount].vPos.x, this.upperStaticObject[UpperMapCount].vPos.y, 0);
                this.arrayStatocUpperObject[nIndex].GetComponent<tk2dSprite>().SetSprite(this.upperStaticObject[UpperMapCount].SpriteName);
                this.arrayStatocUpperObject[nIndex].GetComponent<tk2dSpriteAnimator>().Play(this.upperStaticObject[UpperMapCount].AnimationName);
 
            }
            else
            {
                // A hidden slot is still moved to its segment, so the counters below advance past
                // it just as for a shown one.
                this.arrayStatocUpperObject[nIndex].transform.localPosition = new Vector3(12.8f * UpperCountPos + this.upperStaticObject[UpperMapCount].vPos.x, this.upperStaticObject[UpperMapCount].vPos.y, 0);
                this.arrayStatocUpperObject[nIndex].SetActive(false);
            }
            // All three counters advance once per slot whichever branch ran. With a pool Length of
            // L they end at L, and the slot index ends at L mod 4. Example: L = 4 leaves the
            // segment and entry at 4 and the slot at 0, so the first update recycles slot 0 onto
            // segment 4.
            ++UpperCountPos;
            ++_UpperObjectIndex;
            ++UpperMapCount;

            // 중층부 만들어준다.
            if (middlerStaticObject[nIndex].bStart)
            {
                // Same placement rule as the upper layer. Example: entry 1 with offset (5, 1.72)
                // at MiddleCountPos 1 gives (17.8, 1.72, 0).
                this.arrayStatocMiddleObject[nIndex].transform.localPosition = new Vector3(12.8f * MiddleCountPos + middlerStaticObject[MiddleMapCount].vPos.x, middlerStaticObject[MiddleMapCount].vPos.y, 0);
                this.arrayStatocMiddleObject[nIndex].GetComponent<tk2dSprite>().SetSprite(middlerStaticObject[MiddleMapCount].SpriteName);
                this.arrayStatocMiddleObject[nIndex].GetComponent<tk2dSpriteAnimator>().Play(middlerStaticObject[MiddleMapCount].AnimationName);
            }
            else
            {
                // Hidden middle slots are also positioned before being deactivated, keeping
                // segment numbering continuous.
                this.arrayStatocMiddleObject[nIndex].transform.localPosition = new Vector3(12.8f * MiddleCountPos + middlerStaticObject[MiddleMapCount].vPos.x, middlerStaticObject[MiddleMapCount].vPos.y, 0);
                this.arrayStatocMiddleObject[nIndex].SetActive(false);
            }
            ++MiddleCountPos;
            ++_MiddleObjectIndex;
            ++MiddleMapCount;
        }
    }

    /// <summary>
    /// Starts both rows over from segment 1 by restoring every counter to its Awake starting value
    /// and laying out the whole pool again. It relies on the tables Awake built. Unlike Awake, it
    /// also dresses slot 0 from entry 0 and re-activates each slot whose entry has bStart true,
    /// since earlier updates may have hidden it.
    /// </summary>
    public void Reset()
    {
        UpperCountPos = 1;
        // This goes through the wrapping property; 1 is below 4, so it is stored as is.
        _UpperObjectIndex = 1;
        UpperMapCount = 1;

        MiddleCountPos = 1;
        _MiddleObjectIndex = 1;
        MiddleMapCount = 1;

        // Upper slot 0 is deactivated but still positioned at entry 0's bare offset, (0, 0), and
        // given that entry's sprite and animation.
        this.arrayStatocUpperObject[0].SetActive(false);
        this.arrayStatocUpperObject[0].transform.localPosition = new Vector3(this.upperStaticObject[0].vPos.x, this.upperStaticObject[0].vPos.y, 0);
        this.arrayStatocUpperObject[0].GetComponent<tk2dSprite>().SetSprite(this.upperStaticObject[0].SpriteName);
        this.arrayStatocUpperObject[0].GetComponent<tk2dSpriteAnimator>().Play(this.upperStaticObject[0].AnimationName);

        // Middle slot 0 is shown at entry 0's offset, (0, 1.04), without the 12.8 segment term, so
        // it sits at the row's origin.
        this.arrayStatocMiddleObject[0].SetActive(true);
        this.arrayStatocMiddleObject[0].transform.localPosition = new Vector3(this.middlerStaticObject[0].vPos.x, this.middlerStaticObject[0].vPos.y, 0);
        this.arrayStatocMiddleObject[0].GetComponent<tk2dSprite>().SetSprite(this.middlerStaticObject[0].SpriteName);
        this.arrayStatocMiddleObject[0].GetComponent<tk2dSpriteAnimator>().Play(this.middlerStaticObject[0].AnimationName);


        // 조형물 첫번째 것은 길이측정을 위한 것이라서 pass 한다.
        for (int nIndex = 1; nIndex < arrayStatocMiddleObject.Length; ++nIndex)
        {
            // 상층부 만들어준다.
            if (upperStaticObject[nIndex].bStart)
            {
                // This activation is needed here because a slot hidden by an earlier layout or
                // update stays inactive otherwise; the else branch below deactivates it again when
                // its entry is blank.
                this.arrayStatocUpperObject[nIndex].SetActive(true);
                this.arrayStatocUpperObject[nIndex].transform.localPosition = new Vector3(12.8f * UpperCountPos + this.upperStaticObject[UpperMapCount].vPos.x, this.upperStaticObject[UpperMapCount].vPos.y, 0);
                this.arrayStatocUpperObject[nIndex].GetComponent<tk2dSprite>().SetSprite(this.upperStaticObject[UpperMapCount].SpriteName);
                this.arrayStatocUpperObject[nIndex].GetComponent<tk2dSpriteAnimator>().Play(this.upperStaticObject[UpperMapCount].AnimationName);
            }
            else
            {
                this.arrayStatocUpperObject[nIndex].transform.localPosition = new Vector3(12.8f * UpperCountPos + this.upperStaticObject[UpperMapCount].vPos.x, this.upperStaticObject[UpperMapCount].vPos.y, 0);
                this.arrayStatocUpperObject[nIndex].SetActive(false);
            }
            ++UpperCountPos;
            ++_UpperObjectIndex;
            ++UpperMapCount;

            // 중층부 만들어준다.
            if (middlerStaticObject[nIndex].bStart)
            {
                // Same re-activation for the middle slot before it is moved and dressed.
                this.arrayStatocMiddleObject[nIndex].SetActive(true);
                this.arrayStatocMiddleObject[nIndex].transform.localPosition = new Vector3(12.8f * MiddleCountPos + middlerStaticObject[MiddleMapCount].vPos.x, middlerStaticObject[MiddleMapCount].vPos.y, 0);
                this.arrayStatocMiddleObject[nIndex].GetComponent<tk2dSprite>().SetSprite(middlerStaticObject[MiddleMapCount].SpriteName);
                this.arrayStatocMiddleObject[nIndex].GetComponent<tk2dSpriteAnimator>().Play(middlerStaticObject[MiddleMapCount].AnimationName);
            }
            else
            {
                this.arrayStatocMiddleObject[nIndex].transform.localPosition = new Vector3(12.8f * MiddleCountPos + middlerStaticObject[MiddleMapCount].vPos.x, middlerStaticObject[MiddleMapCount].vPos.y, 0);
                this.arrayStatocMiddleObject[nIndex].SetActive(false);
            }
            // After this loop the middle counters sit where Awake left them, so subsequent updates
            // continue exactly as they did after the first layout.
            ++MiddleCountPos;
            ++_MiddleObjectIndex;
            ++MiddleMapCount;
        }
    }

    /// <summary>
    /// Builds one table entry. The animation name comes before the sprite name in the parameter
    /// list. Fields not assigned here keep their default values.
    /// </summary>
    void AddStaticObject(Dictionary<int, StaticObject> obj, int key, string aniname, string sprname, Vector3 pos, bool bstart)
    {
        StaticObject value = new StaticObject();

        value.AnimationName = aniname;
        value.SpriteName = sprname;
        value.vPos = pos;
        value.bStart = bstart;

        // Indexer assignment replaces an existing entry under the same key instead of throwing as
        // Dictionary.Add would, so a repeated key silently keeps only the later values.
        obj[key] = value;
    }

    /// <summary>
    /// Recycles one upper slot. It takes slot _UpperObjectIndex, moves it to segment UpperCountPos,
    /// dresses it from entry UpperMapCount, then advances all three counters. Example after Awake
    /// with a pool of 4: slot 0 goes to segment 4, entry 4 is blank, so it moves to x 51.2 and is
    /// hidden. The next call sends slot 1 to segment 5 with entry 5, offset (5, 2), at x 69.
    /// </summary>
    public void StaticUpperObjectUpdate()
    {
        // Once the entries run out, the map count is pulled back to the last key, 43. The
        // increment at the end pushes it to 44 again, so every later call repeats this clamp and
        // every later segment reuses entry 43.
        if (UpperMapCount >= upperStaticObject.Count)
        {
            UpperMapCount = upperStaticObject.Count - 1;

            // This activation is provisional: the bStart branch below decides the final state.
            // Entry 43 has bStart false, so the else branch deactivates the slot again within the
            // same call.
            this.arrayStatocUpperObject[this._UpperObjectIndex].SetActive(true);
        }

        if (this.upperStaticObject[UpperMapCount].bStart)
        {
            // Activated first so that a slot hidden on its previous cycle shows again before being
            // moved and dressed.
            this.arrayStatocUpperObject[this._UpperObjectIndex].SetActive(true);
            this.arrayStatocUpperObject[this._UpperObjectIndex].transform.localPosition = new Vector3(12.8f * UpperCountPos + this.upperStaticObject[UpperMapCount].vPos.x, this.upperStaticObject[UpperMapCount].vPos.y, 0);
            this.arrayStatocUpperObject[this._UpperObjectIndex].GetComponent<tk2dSprite>().SetSprite(this.upperStaticObject[UpperMapCount].SpriteName);
            this.arrayStatocUpperObject[this._UpperObjectIndex].GetComponent<tk2dSpriteAnimator>().Play(this.upperStaticObject[UpperMapCount].AnimationName);
        }
        else
        {
            // A blank entry still moves the slot forward, so the slot leaves the visible area and
            // its segment stays empty.
            this.arrayStatocUpperObject[this._UpperObjectIndex].transform.localPosition = new Vector3(12.8f * UpperCountPos + this.upperStaticObject[UpperMapCount].vPos.x, this.upperStaticObject[UpperMapCount].vPos.y, 0);
            this.arrayStatocUpperObject[this._UpperObjectIndex].SetActive(false);
        }

        // The slot index wraps from 3 back to 0 through the property. None of these three
        // increments reads another counter, so their order does not change the result.
        ++_UpperObjectIndex;
        ++UpperCountPos;
        ++UpperMapCount;
    }

    /// <summary>
    /// Middle-layer counterpart of StaticUpperObjectUpdate, with the same recycle, place and
    /// advance steps, its own slot cycle 0..3 and its own 86-entry table.
    /// </summary>
    public void StaticMiddleObjectUpdate()
    {
        // MiddleMapCount reaching 86 is pulled back to the last key, 85, and stays clamped on
        // every later call.
        if (MiddleMapCount >= middlerStaticObject.Count)
        {
            // 조형물은 지속적으로 나오도록

            MiddleMapCount = middlerStaticObject.Count - 1;

            // Provisional, as in the upper method: entry 85 has bStart false, so the else branch
            // below hides the slot again in the same call.
            this.arrayStatocMiddleObject[this._MiddleObjectIndex].SetActive(true);
        }

        // The visibility test and the data both use MiddleMapCount here, not a loop index, so one
        // counter decides what the recycled slot shows.
        if (middlerStaticObject[MiddleMapCount].bStart)
        {
            this.arrayStatocMiddleObject[this._MiddleObjectIndex].SetActive(true);
            this.arrayStatocMiddleObject[this._MiddleObjectIndex].transform.localPosition = new Vector3(12.8f * MiddleCountPos + middlerStaticObject[MiddleMapCount].vPos.x, middlerStaticObject[MiddleMapCount].vPos.y, 0);
            this.arrayStatocMiddleObject[this._MiddleObjectIndex].GetComponent<tk2dSprite>().SetSprite(middlerStaticObject[MiddleMapCount].SpriteName);
            this.arrayStatocMiddleObject[this._MiddleObjectIndex].GetComponent<tk2dSpriteAnimator>().Play(middlerStaticObject[MiddleMapCount].AnimationName);
        }
        else
        {
            this.arrayStatocMiddleObject[this._MiddleObjectIndex].transform.localPosition = new Vector3(12.8f * MiddleCountPos + middlerStaticObject[MiddleMapCount].vPos.x, middlerStaticObject[MiddleMapCount].vPos.y, 0);
            this.arrayStatocMiddleObject[this._MiddleObjectIndex].SetActive(false);
        }

        // The slot index wraps via _MiddleObjectIndex, while the segment and entry counters grow
        // without bound, with the entry clamped on the next call.
        ++_MiddleObjectIndex;
        ++MiddleCountPos;
        ++MiddleMapCount;
    }
}
