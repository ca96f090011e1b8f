using System;
using System.Collections.Generic;

/// <summary>
/// The saved progress that scr_Perm writes to and reads from data2.dat.
/// </summary>
[Serializable]
public class Data {
    public int i_level;
    public int i_best;
    public int i_money;
    public int index;
    public bool max;
    public int i_selectedSkin;
    public bool bl_setVibrate;
    public List<int> skins;
    public bool pushnotstart;
    public bool accept;
}
