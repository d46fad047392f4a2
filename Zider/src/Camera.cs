/*
 * Models a camera from an eye position, a look-at point and an up vector, and turns them into view
 * and projection matrices on demand. Setters and the move and rotate methods only raise a dirty
 * flag. The matrices are rebuilt when a caller sees NeedsUpdate and calls Update, so ViewMatrix
 * and ProjectionMatrix keep their previous values until then. Viewport setters raise
 * viewportChanged instead and, with automatic aspect ratio on, recompute the aspect ratio from
 * width and height. Clone copies the whole state, cached matrices and flags included.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Zider
{
    public class Camera : ICloneable
    {
        /// <summary>
        /// direction holds a point, not a heading: Update passes it to CreateLookAt as the target,
        /// and LookDistance measures the distance to it.
        /// </summary>
        protected Vector3 orientation, position, direction;
        protected float fieldOfView, farDistance, nearDistance, aspectRatio;
        protected Matrix projectionMatrix, viewMatrix;
        protected Projection projectionType;

        protected bool autoAspectRatio = true;
        /// <summary>
        /// Dirty flag for both matrices; setters raise it and only Update clears it.
        /// </summary>
        protected bool needsUpdate = true;
        /// <summary>
        /// Raised by each viewport setter; this class never clears it, and only the ViewportChanged
        /// setter can.
        /// </summary>
        protected bool viewportChanged = false;

        private Viewport viewport;

        // we have to make up default values
        public Camera()
        {
            // The defaults put the camera at (0, 0, 100) looking at the origin with +Y up, with a
            // 90-degree field of view in radians and a 4:3 aspect ratio.
            position = Vector3.Backward * 100;
            direction = Vector3.Zero;
            orientation = Vector3.Up;

            fieldOfView = (float)Math.PI / 2.0f;
            nearDistance = 1.0f;
            farDistance = 10000.0f;
            aspectRatio = 1.3333334f;
            projectionType = Projection.Perspective;

            viewMatrix = Matrix.Identity;
            projectionMatrix = Matrix.Identity;
            // Builds the matrices once so they hold values before any caller runs Update.
            Update();
        }

        protected void InvalidateView()
        {
            needsUpdate = true;
        }

        public float AspectRatio
        {
            get { return aspectRatio; }
            set { aspectRatio = value; needsUpdate = true; }
        }

        public Projection ProjectionType
        {
            get { return projectionType; }
            set { projectionType = value; }
        }

        public float NearDistance
        {
            get { return nearDistance; }
            set { nearDistance = value; needsUpdate = true; }
        }

        public float FarDistance
        {
            get { return farDistance; }
            set { farDistance = value; needsUpdate = true; }
        }

        public float FieldOfView
        {
            get { return fieldOfView; }
            set { fieldOfView = value; needsUpdate = true; }
        }

        /// <summary>
        /// Both properties read the same single flag.
        /// </summary>
        public bool NeedsUpdate { get { return needsUpdate; } }
        public bool ProjectionNeedsUpdate { get { return needsUpdate; } }

        /* Viewport stuff */
        public bool ViewportChanged
        {
            get { return viewportChanged; }
            set { viewportChanged = value; }
        }

        public Viewport Viewport
        {
            get { return viewport; }
            set {
                viewport = value;
                viewportChanged = true;
                if (autoAspectRatio) {
                    // For an 800 by 600 viewport this gives 1.3333334; a zero height gives
                    // infinity, or NaN when the width is zero too, rather than an exception.
                    aspectRatio = (float)viewport.Width / (float)viewport.Height;
                }
            }
        }

        public int ViewportX
        {
            get { return viewport.X; }
            // viewport is a struct field, so this changes the camera's own copy in place.
            set { viewport.X = value; viewportChanged = true; }
        }

        public int ViewportY
        {
            get { return viewport.Y; }
            set { viewport.Y = value; viewportChanged = true; }
        }

        public int ViewportWidth
        {
            get { return viewport.Width; }
            set {
                viewport.Width = value;
                viewportChanged = true;
                if (autoAspectRatio)
                {
                    aspectRatio = (float)viewport.Width / (float)viewport.Height;
                }
            }
        }

        public int ViewportHeight
        {
            get { return viewport.Height; }
            set {
                viewport.Height = value;
                viewportChanged = true;
                if (autoAspectRatio)
                {
                    aspectRatio = (float)viewport.Width / (float)viewport.Height;
                }
            }
        }

        public float ViewportMinDepth
        {
            get { return viewport.MinDepth; }
            set { viewport.MinDepth = value; viewportChanged = true; }
        }

        public float ViewportMaxDepth
        {
            get { return viewport.MaxDepth; }
            set { viewport.MaxDepth = value; viewportChanged = true; }
        }

        public Rectangle ViewportRectangle
        {
            get { return new Rectangle(viewport.X, viewport.Y, viewport.Width, viewport.Height); }
            // Unlike the Width and Height setters, this one leaves the aspect ratio as it is.
            set {
                viewport.X = value.X;
                viewport.Y = value.Y;
                viewport.Width = value.Width;
                viewport.Height = value.Height;
                viewportChanged = true;
            }
        }

        public Matrix ViewMatrix { get { return viewMatrix; } }
        public Matrix ProjectionMatrix { get { return projectionMatrix; } }

        public float LookDistance()
        {
            return Vector3.Distance(position, direction);
        }

        public void Update()
        {
            switch (projectionType)
            {
                // The off-centre bounds put left at X, right at Width, bottom at Height and top at
                // Y, so Y grows downward as in screen pixels: for 0, 0, 800, 600 the point (800,
                // 600) lands at the bottom-right. This branch leaves viewMatrix unchanged.
                case Projection.Orthographic:
                    projectionMatrix = Matrix.CreateOrthographicOffCenter((float)viewport.X, (float)viewport.Width, (float)viewport.Height, (float)viewport.Y, nearDistance, farDistance);
                    break;
                case Projection.Perspective:
                    // position is the eye, direction the target point and orientation the up
                    // vector.
                    viewMatrix = Matrix.CreateLookAt(position, direction, orientation);
                    projectionMatrix = Matrix.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearDistance, farDistance);
                    break;
            }
            needsUpdate = false;
        }

        public bool AutoAspectRatio
        {
            get { return autoAspectRatio; }
            set { autoAspectRatio = value; }
        }

        public Vector3 Orientation
        {
            get { return orientation; }
            set { orientation = value; InvalidateView(); }
        }

        /// <summary>
        /// Only the eye moves and the target point stays, so the camera also turns to keep facing
        /// it.
        /// </summary>
        public void Move(Vector3 offset)
        {
            position += offset;
            InvalidateView();
        }

        public void MoveRelative(Vector3 offset)
        {
            // Vector3 times Vector3 multiplies component by component: with orientation (0, 1, 0),
            // an offset of (5, 3, 2) becomes (0, 3, 0).
            Vector3 newOffset = orientation * offset;
            position += newOffset;
            InvalidateView();
        }

        public Vector3 Position
        {
            get { return position; }
            set { position = value; InvalidateView(); }
        }

        public Vector3 Direction
        {
            get { return direction; }
            set { direction = value; InvalidateView(); }
        }

        public void LookAt(Vector3 target)
        {
            // The Direction setter already invalidates the view.
            Direction = target;
            InvalidateView();
        }

        public void Pitch(float degrees)
        {
            // The axes are the camera's own: X points right, across the line of sight and the up
            // vector; Y is the up vector (orientation); Z points back along the line of sight.
            Vector3 axis, sight = direction - position;
            // The cross product is the rotation axis; when sight and up are parallel it is zero,
            // and normalizing it gives NaN components.
            Vector3.Cross(ref sight, ref orientation, out axis);
            axis.Normalize();
            Rotate(axis, degrees);
            InvalidateView();
        }

        public void Yaw(float degrees)
        {
            Vector3 axis = orientation;
            Rotate(axis, degrees);
            InvalidateView();
        }

        public void Roll(float degrees)
        {
            // The axis runs from the target back to the eye; a camera sitting on its target gives
            // a zero axis.
            Vector3 axis = position - direction;
            axis.Normalize();
            Rotate(axis, degrees);
            InvalidateView();
        }

        public void Rotate(Quaternion quat)
        {
            // Rotations change only the up vector; position and target stay where they are.
            orientation = Helpers.Vec3QuatMultiply(quat, orientation);
            InvalidateView();
        }

        public void Rotate(Vector3 axis, float degrees)
        {
            // CreateFromAxisAngle takes radians and expects a unit axis.
            Quaternion quat = Quaternion.CreateFromAxisAngle(axis, MathHelper.ToRadians(degrees));
            Rotate(quat);
        }

        public object Clone()
        {
            // The constructor builds default matrices, and the copied fields below then replace
            // them; Vector3, Matrix and Viewport are structs, so the clone holds independent
            // values.
            Camera newCam = new Camera();
            newCam.aspectRatio = aspectRatio;
            newCam.autoAspectRatio = autoAspectRatio;
            newCam.direction = direction;
            newCam.farDistance = farDistance;
            newCam.fieldOfView = fieldOfView;
            newCam.nearDistance = nearDistance;
            newCam.orientation = orientation;
            newCam.position = position;
            newCam.projectionMatrix = projectionMatrix;
            newCam.projectionType = projectionType;
            newCam.needsUpdate = needsUpdate;
            newCam.viewMatrix = viewMatrix;
            newCam.viewport = viewport;
            newCam.viewportChanged = viewportChanged;
            return newCam;
        }
    }
}
