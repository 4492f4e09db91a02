using UnityEngine;

/* <summary>
 *   GodPang:: Local DB를 관리하는 클래스이다.
 *</summary>
 */
public class DBMgr {

	/* <summary>
	 *   GodPang::Generic Storage를 사용하여 넣는다
     *  Save And Load 
	 *</summary>
	 */
    public static GeneralDataStorage UnityLocalDataStorage = new GeneralDataStorage();
    /// <summary>
    /// Both stores are static, so every caller shares the same two instances.
    /// </summary>
    public static NativeDataStorage NativeLocalDataStorage = new NativeDataStorage();

}
