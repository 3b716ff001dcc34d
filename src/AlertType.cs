/*
 * Two alert button choices: OK alone, or OK with Cancel.
 */
using UnityEngine;

public enum AlertType
{
    OnlyOk,
    OkAndCancel
}
