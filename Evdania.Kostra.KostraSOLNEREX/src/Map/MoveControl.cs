/*
 * Drives a WPF ProjectionCamera over the 3D map: MoveTo, Zoom and ZoomToPoint all end in one
 * animated move of the camera Position, while LiftCamera sets Position at once and clamps its
 * height. Each animated move sets IsZooming and runs a Point3DAnimation from the current position
 * to the target. On completion it writes the reached position back as the plain value, removes the
 * animation and raises MoveToPositionCompleted. The animation length grows with distance up to a
 * cap of three seconds. Zoom and ZoomToPoint(Point) read Maxheigth and MinHeigth directly, so
 * these must be set first.
 */
using System;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace Evdania.Kostra.KostraSOLNEREX.Map
{
    /// <summary>
    /// Represents control class for 3d viewer camera (position, move to a position etc.)
    /// </summary>
    internal class MoveControl
    {
        /// <summary>
        /// The camera that every method reads and moves; it is given once in the constructor and
        /// never replaced.
        /// </summary>
        private ProjectionCamera m_camera;
        /// <summary>
        /// Height reached by Zoom at 100 percent; Zoom scales down from it.
        /// </summary>
        private double m_Maxheigth;
        /// <summary>
        /// Height at which ZoomToPoint(System.Windows.Point) places the camera.
        /// </summary>
        private double m_MinHeigth;

        /// <summary>
        /// Gets or sets the minimum height.
        /// </summary>
        /// <value>
        /// The minimum height.
        /// </value>
        public double MinHeigth
        {
            get { return m_MinHeigth; }
            set { m_MinHeigth = value; }
        }

        /// <summary>
        /// Gets or sets the maxheigth.
        /// </summary>
        /// <value>
        /// The maxheigth.
        /// </value>
        public double Maxheigth
        {
            get { return m_Maxheigth; }
            set { m_Maxheigth = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MoveControl"/> class.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public MoveControl(ProjectionCamera camera)
        {
            m_camera = camera;
        }

        #region Camera position and turn
        /// <summary>
        /// Moves to.
        /// </summary>
        /// <param name="p3d">The 3d point.</param>
        /// <param name="milliseconds">The animation time in milliseconds.</param>
        private void MoveTo(Point3D p3d, long milliseconds)
        {
            // Passes false, so completion runs lookPosAnimation_Completed.
            MoveTo(p3d, false, milliseconds);
        }

        /// <summary>
        /// Moves to specified position.
        /// </summary>
        /// <param name="p3d">The 3d point.</param>
        private void MoveToNoAnimation(Point3D p3d)
        {
            // Passes a zero duration, so the position is reached without a visible transition.
            MoveTo(p3d, 0);
        }

        /// <summary>
        /// Moves to specified position in specified time.
        /// </summary>
        /// <param name="p3d">The position.</param>
        /// <param name="notlookto">if set to <c>true</c> does not look to position..</param>
        /// <param name="milliseconds">The time to move camera.</param>
        public void MoveTo(Point3D p3d, bool notlookto, long milliseconds)
        {
            // Stays true until a completion handler calls OnMoveToPositionCompleted, so callers
            // can tell that a move is still running.
            IsZooming = true;

            // Starts from the camera's current effective position, so a move begun while another
            // is running continues from where the camera is now.
            Point3DAnimation lookPosAnimation = new Point3DAnimation(m_camera.Position, p3d, TimeSpan.FromMilliseconds(milliseconds));
            // Both handlers do the same work; the flag only chooses which one is attached.
            if (notlookto)
            {
                lookPosAnimation.Completed += new EventHandler(lookPosAnimation_CompletedWithOutLookTo);
            }
            else
            {
                lookPosAnimation.Completed += new EventHandler(lookPosAnimation_Completed);
            }

            // Starting a new animation on the property replaces any running one, because
            // BeginAnimation without a handoff argument uses SnapshotAndReplace.
            m_camera.BeginAnimation(ProjectionCamera.PositionProperty, lookPosAnimation);
        }

        /// <summary>
        /// Occurs when the camera motion is completed.
        /// </summary>
        public event EventHandler MoveToPositionCompleted;

        /// <summary>
        /// Raises the <see cref="E:MoveToPositionCompleted" /> event.
        /// </summary>
        protected virtual void OnMoveToPositionCompleted()
        {
            // Cleared before raising, so subscribers may start the next move and see the flag set
            // again.
            IsZooming = false;

            if (MoveToPositionCompleted != null)
                MoveToPositionCompleted(this, new EventArgs());
        }

        private void lookPosAnimation_Completed(object sender, EventArgs e)
        {
            // Reads the animated end value; copying it into the local value keeps the camera where
            // it stopped once the animation is removed on the next lines, instead of jumping back
            // to the value from before the move.
            Point3D targetPos = new Point3D(m_camera.Position.X, m_camera.Position.Y, m_camera.Position.Z);
            m_camera.Position = targetPos;
            // Removing the animation frees the property, so direct assignments such as the one in
            // LiftCamera take effect again; a held animation would otherwise override them.
            m_camera.BeginAnimation(ProjectionCamera.PositionProperty, null);

            OnMoveToPositionCompleted();
        }

        /// <summary>
        /// Moves the camera to the specified position. The animation time depends on the distance.
        /// </summary>
        /// <param name="p3d">The position.</param>
        /// <param name="notlookto">Not used, the camera does not look to the position.</param>
        public void MoveTo(Point3D p3d, bool notlookto)
        {
            // Default duration for distances of 10 units or more.
            double milliseconds = 3000;

            double distance = GetPoint3DDistance(p3d, m_camera.Position);
            // Shorter hops run faster: the divisor is 5 in both branches, so the time is distance
            // × 200 ms, e.g. distance 4 gives 800 ms and 9.9 gives 1980 ms, with a step up to 3000
            // ms at 10.
            if (distance < 10.0)
            {
                double haelfte = 5.0;
                if (distance > 5) haelfte = 5.0;
                milliseconds = distance * 1000 / haelfte;
            }

            // The notlookto argument is ignored; true is always passed, so completion goes through
            // lookPosAnimation_CompletedWithOutLookTo.
            MoveTo(p3d, true, (long)milliseconds);
        }

        /// <summary>
        /// Zooms the camera to the specified percent value relatively to the top 3d border.
        /// </summary>
        /// <param name="Percent">The zoom percent value (from 10 to 100).</param>
        public void Zoom(int Percent)
        {
            // Clamps to 10..100, so 5 becomes 10 and 150 becomes 100; the lowest reachable height
            // is therefore 10 percent of Maxheigth, and MinHeigth is not applied here.
            if (Percent < 10)
            {
                Percent = 10;
            }

            if (Percent > 100)
            {
                Percent = 100;
            }

            // Divides by 100.0 to avoid integer division, e.g. Maxheigth 500 and Percent 40 give a
            // height of 200.
            double newHeigth = m_Maxheigth * (Percent / 100.0);

            // Keeps X and Y, so only the height changes.
            Point3D cp = new Point3D(m_camera.Position.X, m_camera.Position.Y, newHeigth);
            MoveTo(cp, true);
        }

        /// <summary>
        /// Gets a value indicating whether the camera is animated.
        /// </summary>
        public bool IsZooming { get; private set; }

        /// <summary>
        /// Zooms the camera to the specified position.
        /// </summary>
        /// <param name="p">The position.</param>
        public void ZoomToPoint(Point3D p)
        {
            MoveTo(p, true);
        }

        /// <summary>
        /// Zooms the camera to the specified position.
        /// </summary>
        /// <param name="p">The position.</param>
        public void ZoomToPoint(System.Windows.Point p)
        {
            // The 2D point supplies X and Y; the height is always MinHeigth.
            Point3D p1 = new Point3D(p.X, p.Y, m_MinHeigth);
            MoveTo(p1, true);
        }

        /// <summary>
        /// Moves to position and look into it. The camera move will be animated.
        /// </summary>
        /// <param name="p3d">The position.</param>
        private void MoveTo(Point3D p3d)
        {
            // Same distance-based timing as the public MoveTo(Point3D, bool), but completion goes
            // through lookPosAnimation_Completed, because the overload called here passes
            // notlookto as false.
            double milliseconds = 3000;

            double distance = GetPoint3DDistance(p3d, m_camera.Position);
            if (distance < 10.0)
            {
                double haelfte = 5.0;
                if (distance > 5) haelfte = 5.0;
                milliseconds = distance * 1000 / haelfte;
            }

            MoveTo(p3d, (long)milliseconds);
        }

        /// <summary>
        /// Lookposanimations the completed with out look to.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void lookPosAnimation_CompletedWithOutLookTo(object sender, EventArgs e)
        {
            // Same freeze-and-release step as lookPosAnimation_Completed: keep the reached
            // position as the local value, then drop the animation.
            Point3D targetPos = new Point3D(m_camera.Position.X, m_camera.Position.Y, m_camera.Position.Z);
            m_camera.Position = targetPos;
            m_camera.BeginAnimation(ProjectionCamera.PositionProperty, null);

            OnMoveToPositionCompleted();
        }

        /// <summary>
        /// Lookangleanimations the completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void lookAngleAnimation_Completed(object sender, EventArgs e)
        {
            // Applies the same freeze-and-release step to LookDirection instead of Position; it
            // neither raises MoveToPositionCompleted nor touches IsZooming.
            Vector3D targetLook = new Vector3D(m_camera.LookDirection.X, m_camera.LookDirection.Y, m_camera.LookDirection.Z);
            m_camera.LookDirection = targetLook;
            m_camera.BeginAnimation(ProjectionCamera.LookDirectionProperty, null);
        }

        /// <summary>
        /// Gets the 3d point distance.
        /// </summary>
        /// <param name="p1">The first 3d point.</param>
        /// <param name="p2">The second 3d point.</param>
        /// <returns>the length between the specified 3d points</returns>
        private double GetPoint3DDistance(Point3D p1, Point3D p2)
        {
            // Euclidean distance, e.g. from (0,0,0) to (3,4,0) it is 5.
            Vector3D v = new Vector3D(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);
            return v.Length;
        }

        /// <summary>
        /// Lifts the camera by some height.
        /// </summary>
        /// <param name="dDirection">The lift direction (-1 = lift up, 1 = down).</param>
        /// <param name="Faktor">The lift factor.</param>
        /// <param name="lowerborder">The lower border (cant go deeper)</param>
        /// <param name="upperborder">The upper border. (cant go higher)</param>
        public void LiftCamera(int dDirection, int Faktor, double lowerborder, double upperborder)
        {
            Point3D cp = new Point3D(m_camera.Position.X, m_camera.Position.Y, m_camera.Position.Z);

            // Z changes by dDirection × Faktor, e.g. Z 100 with dDirection -1 and Faktor 20 gives
            // 80; X and Y stay as they are.
            TranslateTransform3D trans = new TranslateTransform3D(0, 0, (dDirection * Faktor));

            Point3D targetPos = trans.Transform(cp);

            //Korrekturen an den Rändern.

            if (targetPos.Z < lowerborder)
            {
                targetPos = new Point3D(targetPos.X, targetPos.Y, lowerborder);
            }

            // Checked after the lower bound, so if lowerborder exceeds upperborder the result is
            // upperborder.
            if (targetPos.Z > upperborder)
            {
                targetPos = new Point3D(targetPos.X, targetPos.Y, upperborder);
            }

            // Set directly without animation; while a move animation still holds Position, its
            // animated value takes precedence and this assignment has no visible effect until that
            // animation is removed.
            m_camera.Position = targetPos;
        }
        #endregion
    }
}
