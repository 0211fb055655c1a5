// st00: the bare stage, its room and the common objects, and the door script.
public class St00 : Stage {
	public St00() : base("st00", typeof(ManagerSt00)) {
	}

	protected override void StageTable() {
		Obj("TextManager", typeof(TextManager));
		// A door whose tap opens it if a message has set its clear flag, and then turns ClearObj's
		// collider on.
		Obj("Bg01/Door", typeof(Door), typeof(tk2dSprite));
		Button("Door", "Door.DoorMove");
	}
}
