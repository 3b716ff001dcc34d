/*
 * Singleton loader that downloads data-table bundles under the "datatable" type and only tracks
 * them; its LoadDone calls no DoCall, so queued callbacks are not run here.
 */
using UnityEngine;

public class LoaderDataTable : LoaderBase
{
    private static LoaderDataTable m_instance = null;
    public static LoaderDataTable Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoaderDataTable();
            }
            return m_instance;
        }
    }

    public override void LoadAsset(string name)
    {
        LoadTargetAsset(name, "datatable");
    }

    public override void LoadDone(AssetTask task)
    {
        base.LoadDone(task);
    }
}
