/*
 * Keeps one pane state in a static field that starts as SE_Uninit, is overwritten by SaveState and
 * is read by GetState.
 */
namespace VerticalMenu.Utility
{
	/// <summary>
	/// 面板显示状态，在宿主会话中保存于内存
	/// </summary>
	public static class StateController
	{
		public enum StateEnum
		{
			SE_Uninit,
			SE_Show,
			SE_Hide,
			SE_Uninit_Show,
			SE_Uninit_Hide
		}

		private static StateEnum state = StateEnum.SE_Uninit;

		public static void SaveState(StateEnum newState)
		{
			state = newState;
		}

		public static StateEnum GetState()
		{
			return state;
		}
	}
}
