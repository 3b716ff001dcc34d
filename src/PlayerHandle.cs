/*
 * Handles the login reply. It persists the returned id, account and any pending password, adds the
 * account to the saved list, connects to the team server and then announces the result.
 */
using UnityEngine;
using usercmd;

public class PlayerHandle : Singleton<PlayerHandle>
{
    public void OnRecordIDAndAccount(RetLoginMsg msg, RetErrorMsg err)
    {
        // A reply is dropped only when it has an error and no message; an error that comes with a
        // message still proceeds.
        if (err != null && msg == null)
        {
            Debuger.Log(err.RetCode);
            return;
        }
        LocalDataManager.ID = msg.Id;
        LocalDataManager.PlayerAccount = msg.Account;

        // A pending password is persisted, then both pending fields are emptied so it is stored
        // only once.
        if (NetworkUpdater.LogoPassword.Length > 0)
        {
            LocalDataManager.PlayerPassword = NetworkUpdater.LogoPassword;
            NetworkUpdater.LogoAccount = string.Empty;
            NetworkUpdater.LogoPassword = string.Empty;
        }

        LocalDataManager.AddAccount(msg.Id.ToString(),LocalDataManager.PlayerAccount, LocalDataManager.PlayerPassword);
        NetworkUpdater.instance.ConnectTeamSever();
        EventDispatcher.Instance.DispatchEvent(new LoginEvent(LoginEvent.SVR_IDANDACCOUNT_BACK));
        // Save runs last, so the ID, password and account-list writes, none of which save
        // themselves, reach disk.
        PlayerPrefs.Save();
    }

    public void OnRecordIDAndAccountLogo(RetLoginMsg msg, RetErrorMsg err)
    {
        // Uses the same guard but returns without logging the error code.
        if (err != null && msg == null)
        {
            return;
        }
        OnRecordIDAndAccount(msg, err);
    }
}
