using System;


namespace WelroNix {
	/// <summary>
	/// The member bodies that nxToolButton reaches through Module.Invoke: each property keeps its
	/// field and reports a change through Changed.
	/// </summary>
	public partial class nxToolButton {
		static nxToolButton() {
			Module.Invoke.Register(1797, new ImageIndexGetter(self => self.FImageIndex));
			Module.Invoke.Register(1798, new ImageIndexSetter((self, value) => {
				if (self.FImageIndex != value) { self.FImageIndex = value; self.OnChanged(); }
			}));
			Module.Invoke.Register(1799, new TextGetter(self => self.FText));
			Module.Invoke.Register(1800, new TextSetter((self, value) => {
				if (self.FText != value) { self.FText = value; self.OnChanged(); }
			}));
			Module.Invoke.Register(1801, new WidthGetter(self => self.FWidth));
			Module.Invoke.Register(1802, new WidthSetter((self, value) => {
				if (self.FWidth != value) { self.FWidth = value; self.OnChanged(); }
			}));
			Module.Invoke.Register(1803, new ChangedHandler(self => {
				if (self.Changed != null) self.Changed(self, EventArgs.Empty);
			}));
		}
	}
}
