/*
 * Two enums, XML loader sources and XML file kinds, each starting at 0.
 */
using UnityEngine;

public enum XMLLoaderType
{
    CONFIG,
    UNIT,
    SRVCONFIG
}

public enum XMLType
{
    EXCELXML,
    SKILLXML,
    MAPXML,
    OTHER
}
