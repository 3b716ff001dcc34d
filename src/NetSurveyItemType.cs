/*
 * Network survey item transport kinds: None (0), then Http, Tcp and Udp.
 */
using UnityEngine;

public enum NetSurveyItemType
{
    None,
    Http,
    Tcp,
    Udp
}
