// st00: the bare stage, its room and the common objects.
public class St00 : Stage {
	public St00() : base("st00", typeof(ManagerSt00)) {
	}

	protected override void StageTable() {
		Obj("TextManager", typeof(TextManager));
	}
}
