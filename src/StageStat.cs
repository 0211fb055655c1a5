/// <summary>
/// The room view (0-3) that GameManager turns, kept across scripts.
/// </summary>
public static class StageStat {
	public static class Stage {
		private static int state;

		public static int GetStageState() {
			return state;
		}

		public static void SetStageState(int num) {
			state = num;
		}
	}
}
