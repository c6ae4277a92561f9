/*
 * A menu entry that grows while focused and shrinks back when focus leaves, adding its scaled
 * geometry to the shared screen geometry when rendered. A phase sets Focused each update and calls
 * Activate to run the subscribed action.
 */
using System.Windows.Forms;

using SdlDotNet.Graphics;

using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace vector_survive
{
	class MenuItem : ExistingObject
	{
		private const float FOCUSED_SCALE = 4;
		private const float ZOOM_IN_FACTOR = 1.15f;
		private const float ZOOM_OUT_FACTOR = 0.9f;

		private static readonly VelvaLin.GameFramework.SdlDotNet.Sound selectSound;

		private bool _focused;
		/// <summary>
		/// ターゲット選択のために外部から書き込まれます。
		/// </summary>
		public bool Focused
		{
			get { return _focused; }
			set
			{
				// The sound plays only on the switch from unfocused to focused, so setting true
				// every frame plays it once.
				if (value && !_focused)
				{
					selectSound.Play();
				}
				_focused = value;
			}
		}

		public Geometry Geometry;

		private float currentScale;

		static MenuItem()
		{
			selectSound = new VelvaLin.GameFramework.SdlDotNet.Sound(Properties.Resources.MenuSelect);
			selectSound.Volume = 32;
		}

		public MenuItem(Geometry geometry)
		{
			this.Geometry = geometry;
			currentScale = 1;
		}

		public event MethodInvoker Activated;
		public void Activate()
		{
			if (Activated != null)
			{
				Activated();
			}
		}

		#region BaseObject メンバ

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			// ズーム
			if (this.Focused)
			{
				// Growth is geometric: from 1, ten updates reach 1.15^10 ≈ 4.05, which is capped
				// at 4.
				currentScale *= ZOOM_IN_FACTOR;
				if (FOCUSED_SCALE < currentScale)
				{
					currentScale = FOCUSED_SCALE;
				}
			}
			else
			{
				// From 4, fourteen updates bring it below 1 (4 × 0.9^14 ≈ 0.92), where it is
				// clamped to 1.
				currentScale *= ZOOM_OUT_FACTOR;
				if (currentScale < 1)
				{
					currentScale = 1;
				}
			}
		}

		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);

			Geometry geometry = this.Geometry.GetTransformedGeometry(new Transform2D().Scale(currentScale));
			// Nothing is drawn here; the item only adds to Global.FixedGeometry, which must be
			// rendered afterwards.
			Global.FixedGeometry.Add(geometry, this.Location);
		}

		#endregion
	}
}
