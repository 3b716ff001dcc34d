/*
 * Holds one asset load's WWW request, path, name, type object and completion flag.
 */
using System;
using UnityEngine;

public class AssetTask
{
	public WWW	m_www;
	public string m_strPath ;
	public string m_strName ;
	public System.Object  m_strType ;
    public bool m_bFinished;
};
