/*
 * Draws one segment of an edited shape on an Avalonia canvas: a Line between two NetTopologySuite
 * points, an ellipse handle at each end, and a NumericUpDown near the middle that shows and sets
 * the length. Neighbouring edges join by holding the same point object and ellipse at the shared
 * end, and by linking each other through ConnectedStartEdge and ConnectedEndEdge, which
 * DisconnectEdges and DestroyVertex test with reference equality. Handles move through their
 * Canvas.Left and Canvas.Top, which runs EllipseMoved on every edge subscribed to that ellipse and
 * redraws through InvalidatePoints. A left drag first detaches the line from its neighbours, a
 * right press deletes it, and static events report removed ellipses, removed edges and needed
 * repaints.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Platform;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VELRAREN.Helpers;
using Point = Avalonia.Point;
using NtsPoint = NetTopologySuite.Geometries.Point;

namespace VELRAREN.Views.Controls
{
    class GraphicEdge
    {
        public static CultureInfo Culture { set; get; } = new CultureInfo("ru-RU");
        /// <summary>
        /// Supplied by the owner to create a vertex ellipse for a point; DisconnectEdges calls the
        /// first edge's instance with genEdge false and stores the result, so it must be set before
        /// that edge is disconnected with recreation.
        /// </summary>
        public delegate Ellipse EllipseAddedDelegate(NtsPoint point, bool genEdge);

        /// <summary>
        /// Holds Line and LengthBox and is the reference for pointer positions and button checks.
        /// </summary>
        private Canvas canvas;

        private NtsPoint startPoint;
        private NtsPoint endPoint;

        /// <summary>
        /// These events are static, so one handler hears from every GraphicEdge instance.
        /// </summary>
        public static event Action<Ellipse> EllipseRemoved;
        public static event Action<GraphicEdge> GraphicEdgeRemoved;
        public static event Action InvalidateVisual;

        public Line Line { set; get; }
        public NumericUpDown LengthBox { private set; get; }

        public Action<GraphicEdge> LineDragging { set; get; }
        public EllipseAddedDelegate EllipseAdded { set; get; }

        private Ellipse startEllipse;
        private Ellipse endEllipse;

        /// <summary>
        /// Neighbour at this edge's start; kept mutual by ConnectEdges and cleared on both sides by
        /// DisconnectEdges.
        /// </summary>
        public GraphicEdge? ConnectedStartEdge { get; set; } = null;
        public GraphicEdge? ConnectedEndEdge { get; set; } = null;

        /// <summary>
        /// The setter stores the given point object and copies its coordinates to Line, so
        /// assigning a neighbour's point makes both edges share one instance; it needs Line to
        /// exist, which is why the constructor writes the backing field.
        /// </summary>
        public NtsPoint StartPoint 
        {
            get => startPoint;
            set
            {
                startPoint = value;
                Line.StartPoint = new(value.X, value.Y);
            }
        }

        public NtsPoint EndPoint
        {
            get => endPoint;
            set
            {
                endPoint = value;
                Line.EndPoint = new(value.X, value.Y);
            }
        }

        /// <summary>
        /// Replacing the handle moves the EllipseMoved subscription from the old ellipse to the new
        /// one; null only unsubscribes.
        /// </summary>
        public Ellipse StartEllipse
        {
            get => startEllipse;
            set
            {
                if (startEllipse is not null)
                    startEllipse.PropertyChanged -= EllipseMoved;
                startEllipse = value;
                if (startEllipse is not null)
                    startEllipse.PropertyChanged += EllipseMoved;
            }
        }

        public Ellipse EndEllipse
        {
            get => endEllipse;
            set
            {
                if (endEllipse is not null)
                    endEllipse.PropertyChanged -= EllipseMoved;
                endEllipse = value;
                if (endEllipse is not null)
                    endEllipse.PropertyChanged += EllipseMoved;
            }
        }

        /// <summary>
        /// ShapeColor restores the stroke after a drag and fills the line; SelectedColor marks the
        /// line while it is held.
        /// </summary>
        public IBrush ShapeColor { set; get; } = Brushes.Black;
        public IBrush SelectedColor { set; get; } = Brushes.Yellow;

        public bool IsDragging { private set; get; }

        public GraphicEdge(NtsPoint startPoint, NtsPoint endPoint, Ellipse startEllipse, Ellipse endEllipse, Canvas canvas)
        {
            // Assigned through the properties so both handles redraw this edge from the start.
            StartEllipse = startEllipse;
            EndEllipse = endEllipse;
            
            this.canvas = canvas;
            this.startPoint = startPoint;
            this.endPoint = endPoint;

            Line = new Line
            {
                StartPoint = startPoint.ToAPoint(),
                EndPoint = endPoint.ToAPoint(),

                Stroke = new SolidColorBrush(Colors.Black, 1),
                StrokeThickness = 2,
                Fill = ShapeColor
            };

            canvas.Children.Add(Line);


            LengthBox = new NumericUpDown()
            {
                FormatString = "0.00",
                AllowSpin = true,
                Increment = new decimal(5),
            };
            
            canvas.Children.Add(LengthBox);


            Line.PointerPressed += LineHolded;
            Line.PointerReleased += LineReleased;
            Line.PointerMoved += LineMoved;

            // A second PointerPressed handler: LineHolded acts on the left button and DeleteLine
            // on the right.
            Line.PointerPressed += DeleteLine;

            LengthBox.ValueChanged += ChangeLength;
            LengthBox.DoubleTapped += HandlingDoubleTapping;


            // Draws the line and places the length box once, since no ellipse has moved yet.
            InvalidatePoints();
        }


        /// <summary>
        /// Marking the double-tap handled stops it bubbling from the length box to the canvas or
        /// its parents.
        /// </summary>
        private void HandlingDoubleTapping(object? sender, Avalonia.Input.TappedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// On a right press, each end without a neighbour drops its ellipse through DestroyVertex
        /// in fromLine form; a shared end keeps its ellipse for the neighbour. DestroyLine then
        /// unlinks and removes the edge.
        /// </summary>
        private void DeleteLine(object? sender, PointerPressedEventArgs e)
        {
            if (!e.GetCurrentPoint(canvas).Properties.IsRightButtonPressed)
                return;

            if (ConnectedStartEdge == null)
                DestroyVertex(StartEllipse, this, ConnectedStartEdge, canvas, true);

            if (ConnectedEndEdge == null) 
                DestroyVertex(EndEllipse, this, ConnectedEndEdge, canvas, true);

            DestroyLine();
        }

        private Point lastPos;

        /// <summary>
        /// Starts a drag only for the left button, recording the pointer in canvas coordinates so
        /// LineMoved can move by the difference.
        /// </summary>
        private void LineHolded(object? sender, PointerPressedEventArgs e)
        {
            if (!e.GetCurrentPoint(canvas).Properties.IsLeftButtonPressed)
                return;

            IsDragging = true;
            lastPos = e.GetPosition(canvas);
            Line.Stroke = SelectedColor;
        }

        public void LineReleased(object? sender, PointerReleasedEventArgs e)
        {
            
            IsDragging = false;
            Line.Stroke = ShapeColor;
        }


        /// <summary>
        /// Example: lastPos (10,10) and the pointer at (13,14) move both handles by (3,4); lastPos
        /// becomes (13,14), so the next move counts from there.
        /// </summary>
        private void LineMoved(object? sender, PointerEventArgs e)
        {
            if (!IsDragging)
                return;

            // Detaches before moving so the neighbours' vertices stay put; once the links are null
            // this does nothing.
            DisconnectEdge();

            Point newPos = e.GetPosition(canvas);
            MoveLineToDirection(newPos - lastPos);
            lastPos = newPos;
            LineDragging?.Invoke(this);
        }


        /// <summary>
        /// In the first call the neighbour is the first argument and receives the fresh point and
        /// ellipse; in the second this edge does. Either way the two ends stop sharing one point
        /// and ellipse.
        /// </summary>
        public void DisconnectEdge()
        {
            if (ConnectedStartEdge != null)
                DisconnectEdges(ConnectedStartEdge, this, canvas);
                
                
            if (ConnectedEndEdge != null)
                DisconnectEdges(this, ConnectedEndEdge, canvas);

        }

        /// <summary>
        /// With recreate false only the links are cleared on both sides; points and ellipses stay
        /// shared.
        /// </summary>
        public void DisconnectEdgeWithDestroy()
        {
            if (ConnectedStartEdge != null)
                DisconnectEdges(ConnectedStartEdge, this, canvas, false);


            if (ConnectedEndEdge != null)
                DisconnectEdges(this, ConnectedEndEdge, canvas, false);
        }

        /// <summary>
        /// Reassigning the stored points runs their setters, copying the points' current
        /// coordinates to Line; then the length box is refreshed and a repaint requested.
        /// </summary>
        public void InvalidatePoints()
        {
            StartPoint = startPoint;
            EndPoint = endPoint;

            DrawLengthBox();

            InvalidateVisual?.Invoke();
        }

        /// <summary>
        /// Runs for every property change of a subscribed ellipse; only Canvas.Left and Canvas.Top,
        /// as set by MoveStartPoint and MoveEndPoint, lead to a redraw.
        /// </summary>
        public void EllipseMoved(object? sender, AvaloniaPropertyChangedEventArgs e)
        {
            if (e.Property != Canvas.LeftProperty && e.Property != Canvas.TopProperty)
                return;
            InvalidatePoints();
        }

        /// <summary>
        /// Unlinks from neighbours, stops following the ellipses, takes the line and length box off
        /// the canvas and raises the static removal and repaint events; the ellipses are not
        /// removed here.
        /// </summary>
        public void DestroyLine()
        {
            DisconnectEdgeWithDestroy();
            // The ellipses stay readable for DestroyVertex, but no longer move this edge.
            if (startEllipse is not null) startEllipse.PropertyChanged -= EllipseMoved;
            if (endEllipse is not null) endEllipse.PropertyChanged -= EllipseMoved;

            canvas.Children.Remove(Line);
            canvas.Children.Remove(LengthBox);
            GraphicEdgeRemoved?.Invoke(this);
            InvalidateVisual?.Invoke();
        }

        /// <summary>
        /// Finds which ends of edge1 and edge2 are the same point object and clears both links
        /// there. With recreate, edge1 gets a new point with equal coordinates and a new ellipse
        /// from its EllipseAdded, while edge2 keeps the old ones. Only the first match is handled,
        /// in the order start-start, end-start, start-end, end-end; with no match nothing changes.
        /// </summary>
        public static void DisconnectEdges(GraphicEdge edge1, GraphicEdge edge2, Canvas canvas, bool recreate = true)
        {
            if (ReferenceEquals(edge1.StartPoint, edge2.StartPoint))
            {
                edge1.ConnectedStartEdge = null;
                edge2.ConnectedStartEdge = null;
                if (recreate)
                {
                    edge1.StartPoint = new(edge1.StartPoint.X, edge1.StartPoint.Y);
                    edge1.StartEllipse = edge1.EllipseAdded.Invoke(edge1.StartPoint, false);
                }
                return;
            }

            if (ReferenceEquals(edge1.EndPoint, edge2.StartPoint))
            {
                edge1.ConnectedEndEdge = null;
                edge2.ConnectedStartEdge = null;
                if (recreate)
                {
                    edge1.EndPoint = new(edge1.EndPoint.X, edge1.EndPoint.Y);
                    edge1.EndEllipse = edge1.EllipseAdded.Invoke(edge1.EndPoint, false);
                }
                return;
            }

            if (ReferenceEquals(edge1.StartPoint, edge2.EndPoint))
            {
                edge1.ConnectedStartEdge = null;
                edge2.ConnectedEndEdge = null;
                if (recreate)
                {
                    edge1.StartPoint = new(edge1.StartPoint.X, edge1.StartPoint.Y);
                    edge1.StartEllipse = edge1.EllipseAdded.Invoke(edge1.StartPoint, false);
                }
                return;
            }

            if (ReferenceEquals(edge1.EndPoint, edge2.EndPoint))
            {
                edge1.ConnectedEndEdge = null;
                edge2.ConnectedEndEdge = null;
                if (recreate)
                {
                    edge1.EndPoint = new(edge1.EndPoint.X, edge1.EndPoint.Y);
                    edge1.EndEllipse = edge1.EllipseAdded.Invoke(edge1.EndPoint, false);
                }
                return;
            }
        }

        /// <summary>
        /// Reference comparison: an equal-coordinate point that is another instance does not count.
        /// </summary>
        public bool Contains(NtsPoint point) => ReferenceEquals(StartPoint, point) || ReferenceEquals(EndPoint, point);
        public bool Contains(Ellipse ellipse) => StartEllipse == ellipse || EndEllipse == ellipse;
        /// <summary>
        /// True when a neighbour holds the ellipse, which includes the shared vertex ellipse
        /// itself.
        /// </summary>
        public bool ConnectedBy(Ellipse ellipse) => ConnectedStartEdge != null && ConnectedStartEdge.Contains(ellipse) ||
            ConnectedEndEdge != null && ConnectedEndEdge.Contains(ellipse);

        public bool Connected(GraphicEdge other)
        {
            return other == ConnectedStartEdge || other == ConnectedEndEdge;
        }

        /// <summary>
        /// Matches ends with == rather than ReferenceEquals, so what == means for the point type
        /// decides. edge2 then adopts edge1's point object and ellipse at that end, which lets
        /// later reference checks succeed. Only the first matching pair is joined.
        /// </summary>
        public static void ConnectEdges(GraphicEdge edge1, GraphicEdge edge2, Canvas canvas)
        {
            if (edge1.StartPoint == edge2.StartPoint)
            {
                edge1.ConnectedStartEdge = edge2;
                edge2.ConnectedStartEdge = edge1;
                edge2.StartEllipse = edge1.StartEllipse;
                edge2.StartPoint = edge1.StartPoint;
                return;
            }

            if (edge1.EndPoint == edge2.StartPoint)
            {
                edge1.ConnectedEndEdge = edge2;
                edge2.ConnectedStartEdge = edge1;
                edge2.StartEllipse = edge1.EndEllipse;
                edge2.StartPoint = edge1.EndPoint;
                return;
            }


            if (edge1.StartPoint == edge2.EndPoint)
            {
                edge1.ConnectedStartEdge = edge2;
                edge2.ConnectedEndEdge = edge1;
                edge2.EndEllipse = edge1.StartEllipse;
                edge2.EndPoint = edge1.StartPoint;
                return;
            }


            if (edge1.EndPoint == edge2.EndPoint)
            {
                edge1.ConnectedEndEdge = edge2;
                edge2.ConnectedEndEdge = edge1;
                edge2.EndEllipse = edge1.EndEllipse;
                edge2.EndPoint = edge1.EndPoint;
                return;
            }
        }

        /// <summary>
        /// With fromLine, only this edge's reference to the ellipse is cleared and the ellipse is
        /// reported removed. Otherwise a vertex joining edge1 and edge2 is deleted: edge2 is
        /// destroyed and edge1 is stretched to edge2's far end, inheriting its neighbour there, which
        /// is linked back to edge1.
        /// </summary>
        public static void DestroyVertex(Ellipse ellipse, GraphicEdge edge1, GraphicEdge edge2, Canvas canvas, bool fromLine = false)
        {
            if (fromLine)
            {
                if (ellipse == edge1?.StartEllipse)
                    edge1.StartEllipse = null;
                else if (ellipse == edge1?.EndEllipse)
                    edge1.EndEllipse = null;
                EllipseRemoved?.Invoke(ellipse);
            }
            else
            {
                // Read before edge2 is destroyed, because DestroyLine clears these links.
                var edge2StartNeighbour = edge2?.ConnectedStartEdge;
                var edge2EndNeighbour = edge2?.ConnectedEndEdge;

                // Also computed first, since DestroyLine breaks the links HasTriangle follows.
                bool hasTriangle = HasTriangle(edge1, edge2);

                edge2?.DestroyLine();

                if (edge1 is not null && edge2 is not null && !hasTriangle)
                {
                    // DestroyLine leaves edge2's points as they were, so these checks still find
                    // the shared end. Example: edge1 P to Q and edge2 Q to R with Q removed match
                    // the end-start case; edge1 becomes P to R, takes R's ellipse and edge2's
                    // neighbour at R.
                    if (ReferenceEquals(edge1.StartPoint, edge2.StartPoint))
                    {
                        edge1.StartEllipse = edge2.EndEllipse;
                        edge1.StartPoint = edge2.EndPoint;
                        edge1.ConnectedStartEdge = edge2EndNeighbour;
                        // ConnectEdges finds the now shared point and sets the neighbour's link
                        // back to edge1.
                        if (edge2EndNeighbour is not null) ConnectEdges(edge1, edge2EndNeighbour, canvas);
                    }
                    else if (ReferenceEquals(edge1.EndPoint, edge2.StartPoint))
                    {
                        edge1.EndEllipse = edge2.EndEllipse;
                        edge1.EndPoint = edge2.EndPoint;
                        edge1.ConnectedEndEdge = edge2EndNeighbour;
                        if (edge2EndNeighbour is not null) ConnectEdges(edge1, edge2EndNeighbour, canvas);
                    }
                    else if (ReferenceEquals(edge1.StartPoint, edge2.EndPoint))
                    {
                        edge1.StartEllipse = edge2.StartEllipse;
                        edge1.StartPoint = edge2.StartPoint;
                        edge1.ConnectedStartEdge = edge2StartNeighbour;
                        if (edge2StartNeighbour is not null) ConnectEdges(edge1, edge2StartNeighbour, canvas);
                    }
                    else if (ReferenceEquals(edge1.EndPoint, edge2.EndPoint))
                    {
                        edge1.EndEllipse = edge2.StartEllipse;
                        edge1.EndPoint = edge2.StartPoint;
                        edge1.ConnectedEndEdge = edge2StartNeighbour;
                        if (edge2StartNeighbour is not null) ConnectEdges(edge1, edge2StartNeighbour, canvas);
                    }
                }
                else
                {
                    // With a triangle or a missing edge, edge1 is removed too; in a triangle,
                    // stretching edge1 would make it span the same two vertices as the third edge.
                    edge1?.DestroyLine();
                }

                EllipseRemoved?.Invoke(ellipse);
            }

            
        }

        /// <summary>
        /// edge1's other neighbour is whichever link is not edge2. Example: closed triangle A, B,
        /// C; for A and B, A's other neighbour is C and B links to C, so it returns true.
        /// </summary>
        public static bool HasTriangle(GraphicEdge edge1, GraphicEdge edge2)
        {
            if (edge1 == null || edge2 == null)
                return false;
            
            var edge1OtherNeighbour = edge1.ConnectedStartEdge == edge2 ? edge1.ConnectedEndEdge : edge1.ConnectedStartEdge;
            return edge1.Connected(edge2) && edge1OtherNeighbour is not null && edge2.Connected(edge1OtherNeighbour);
        }

        /// <summary>
        /// A null value counts as 1. When both ends are free or both joined, the segment scales
        /// about its midpoint; otherwise the joined end stays and the free end moves along the
        /// line. Example: start (0,0), end (10,0), value 20, both free: midpoint (5,0),
        /// half-vectors (-10,0) and (10,0), ends at (-5,0) and (15,0).
        /// </summary>
        public void ChangeLength(object sender, NumericUpDownValueChangedEventArgs e)
        {
            double newValue = (double)(e.NewValue ?? 1);

            // Comparing the two booleans is true when both links are null or both are set.
            if (ConnectedStartEdge == null == (ConnectedEndEdge == null))
            {
                var cPoint = new Point(StartPoint.X + (EndPoint.X - StartPoint.X) / 2, StartPoint.Y + (EndPoint.Y - StartPoint.Y) / 2);
            
                var sPointVector = (StartPoint.ToAPoint() - cPoint).Normalize() * newValue / 2;
                var ePointVector = (EndPoint.ToAPoint() - cPoint).Normalize() * newValue / 2;

                // Moves go through the ellipses; the line follows via EllipseMoved.
                MoveStartPoint(cPoint + sPointVector);
                MoveEndPoint(cPoint + ePointVector);
            }
            else if (ConnectedStartEdge == null)
            {
                var ePoint = new Point(EndPoint.X, EndPoint.Y);

                var sPointVector = (StartPoint.ToAPoint() - ePoint).Normalize() * newValue;

                MoveStartPoint(ePoint + sPointVector);
            }
            else if (ConnectedEndEdge == null)
            {
                var sPoint = new Point(StartPoint.X, StartPoint.Y);

                var ePointVector = (EndPoint.ToAPoint() - sPoint).Normalize() * newValue;

                MoveEndPoint(sPoint + ePointVector);
            }
        }

        public void MoveLineToDirection(Vector dir)
        {
            Point newStartPos = new Point(StartPoint.X + dir.X, StartPoint.Y + dir.Y);
            Point newEndPos = new Point(EndPoint.X + dir.X, EndPoint.Y + dir.Y);

            MoveStartPoint(newStartPos);
            MoveEndPoint(newEndPos);
        }

        /// <summary>
        /// Centres the ellipse on newPos, e.g. width 10 and x 50 give Left 45; StartEllipse must
        /// not be null.
        /// </summary>
        public void MoveStartPoint(Point newPos)
        {
            StartEllipse[Canvas.LeftProperty] = newPos.X - StartEllipse.Width / 2;
            StartEllipse[Canvas.TopProperty] = newPos.Y - StartEllipse.Height / 2;
        }

        public void MoveEndPoint(Point newPos)
        {
            EndEllipse[Canvas.LeftProperty] = newPos.X - EndEllipse.Width / 2;
            EndEllipse[Canvas.TopProperty] = newPos.Y - EndEllipse.Height / 2;
        }

        private void DrawLengthBox()
        {
            Vector vecStart = new Vector(StartPoint.X, StartPoint.Y);
            Vector vecEnd = new Vector(EndPoint.X, EndPoint.Y);

            var length = Vector.Distance(vecStart, vecEnd);

            // ChangeLength is detached while the value is written, so showing the measured length
            // does not resize the line again; a NaN length shows as 1.
            LengthBox.ValueChanged -= ChangeLength;
            LengthBox.Value = (decimal)(double.IsNaN(length) ? 1 : length);
            LengthBox.ValueChanged += ChangeLength;

            // The box goes 30 units off the midpoint along the normalised perpendicular (-y, x),
            // then is centred using its current Bounds. Example: start (0,0), end (100,0):
            // midpoint (50,0), perpendicular (0,1), box centre (50,30).
            var center = (vecStart + vecEnd) / 2;

            var lineVec = (vecEnd - vecStart);

            var lineVecPerp = Vector.Normalize(new(-lineVec.Y, lineVec.X)) * 30;

            center += lineVecPerp;

            center = center.WithY(center.Y - LengthBox.Bounds.Height / 2);
            center = center.WithX(center.X - LengthBox.Bounds.Width / 2);

            LengthBox[Canvas.LeftProperty] = center.X;
            LengthBox[Canvas.TopProperty] = center.Y;
        }

    }
}
