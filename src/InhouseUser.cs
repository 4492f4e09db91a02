/*
 * Loads and saves the whole UserData under the storage key "User"; Login does nothing.
 */
using UnityEngine;
/// <summary>
/// 유저, 리그 생성 함수
/// </summary>
public class InhouseUser
{

	#region 로그인 & 유저/클럽생성
	public void Login()
	{
	}

	public void LoadUserData()
	{
		Singleton<AppMgr>.Instance.Account.UserData = DBMgr.UnityLocalDataStorage.LoadListData<UserContainer> ("User");
	}

	public void SaveCurrentUserData()
	{
		DBMgr.UnityLocalDataStorage.SaveListData (Singleton<AppMgr>.Instance.Account.UserData,"User");
	}
	#endregion



}
