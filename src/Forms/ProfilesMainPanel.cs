/*
 * Declares two void delegate types, one taking an area ID and name, one parameterless.
 */
namespace di_Profile_Admin.Forms
{
    public delegate void AreaDelegate(string areaID, string areaName);
    public delegate void FormCloseDelegate();
}
