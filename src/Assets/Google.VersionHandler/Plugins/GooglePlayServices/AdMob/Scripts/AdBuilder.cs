/*
 * Declares the enums for ad options: gender, orientation, banner size, month, vertical and
 * horizontal screen position, and mockup style.
 */
#region Ad extras

using UnityEngine;

public enum AdGender
{
    UNKNOWN,
    MALE,
    FEMALE,
};

public enum AdOrientation
{
    HORIZONTAL,
    VERTICAL
};

public enum AdSize
{
    BANNER,                // 320x50
    IAB_MRECT,             // 300x250
    IAB_BANNER,            // 468x60
    IAB_LEADERBOARD,       // 728x90
    SMART_BANNER           // Screen width x 32|50|90.
};

public enum AdMonth
{
    JANUARY,
    FEBRUARY,
    MARCH,
    APRIL,
    MAY,
    JUNE,
    JULY,
    AUGUST,
    SEPTEMBER,
    OCTOBER,
    NOVEMBER,
    DECEMBER
};

public enum AdVerticalPosition
{
    CENTER_VERTICAL,
    TOP,
    BOTTOM
};

public enum AdHorizontalPosition
{
    CENTER_HORIZONTAL,
    LEFT,
    RIGHT
};

public enum AdMockupStyle
{
    DARK,
    LIGHT
};

#endregion
