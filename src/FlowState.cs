/*
 * Login flow states numbered 0 (None) to 9 (LoginOK) in declaration order.
 */
using UnityEngine;

public enum FlowState
{
    None,
    LoginingState,
    LoginRequestState,
    LoginRequestFinished,
    AddRoleState,
    ChoseRoleState,
    RequestAuth,
    RequestAuthed,
    AuthKeyState,
    LoginOK
}
