using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB;
using System.Linq;
using FennoLio.Core.Extensions;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Common.ValueObjects;
using FennoLio.Core.Common.Models.Parameters;
using Nice3point.Revit.Extensions;
using System;
using System.Collections.Generic;

namespace FennoLio.Extensions;

/// <summary>
/// Extension helpers for cable trays and fittings. Sizes and tolerances passed in as plain doubles
/// are millimetres, converted with FromMillimeters. Values read back from Revit are internal feet.
/// Methods that change the model need an open transaction.
/// </summary>
public static class ElementExtensions
{
    #region Cable Tray Update
    /// <summary>
    /// Vertical Angle will not be set!
    /// </summary>
    public static (bool IsUpdateSuccess, bool IsBelowMinWidth) CableTrayUpdateDimensions(this Element cableTray, ICableTrayOrFittingConfiguration configuration)
    {
        cableTray.ThrowIfNull(nameof(cableTray));
        configuration.ThrowIfNull(nameof(configuration));

        IsNotNullAndCableTrayCategory(cableTray);

        // Configuration values are millimetres, and sizes under 25 mm are raised to 25 mm by
        // SetCableTrayDimension. Success needs both sizes written; the flag is the width's.
        var isHeightUpdate = SetCableTrayDimension(configuration.Height, cableTray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM)).IsUpdateSuccess;
        var (isWidthUpdate, isBelowMinWidth) = SetCableTrayDimension(configuration.Width, cableTray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM));
        return (isWidthUpdate && isHeightUpdate, isBelowMinWidth);
    }

    /// <summary>
    /// Vertical Angle will not be set!
    /// </summary>
    public static (bool IsWidthUpdate, bool IsHeightUpdate) UpdateTrayOrFittingDimensions(Element cableTray,
        double height,
        double width)
    {
        IsNotNullAndCableTrayCategory(cableTray);

        var heightParam = cableTray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM);
        var widthParam = cableTray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM);

        // Height is written before width, and both attempts run even if the first fails. The
        // result is returned in width, height order.
        var isHeigthUpdate = SetCableTrayDimension(height, heightParam).IsUpdateSuccess;
        var isWidthUpdate = SetCableTrayDimension(width, widthParam).IsUpdateSuccess;

        return (isWidthUpdate, isHeigthUpdate);
    }

    public static void Extend(this Element cableTray, XYZ point)
    {
        IsNotNullAndCableTrayCategory(cableTray);

        if (cableTray.Location is not LocationCurve locationCurve)
        {
            throw new InvalidOperationException("Cable tray does not have a valid location curve.");
        }

        // Returns silently when the point cannot be used for extending; no geometry is changed.
        if (!locationCurve.Curve.CanExtend(point))
        {
            return;
        }

        var curveEnd1 = locationCurve.Curve.GetEndPoint(0);
        var curveEnd2 = locationCurve.Curve.GetEndPoint(1);
        var closestPoint = new[] { curveEnd1, curveEnd2 }.GetClosest(point);

        // The target already sits on an end, so there is nothing to move.
        if (closestPoint.IsAlmostEqualTo(point))
        {
            return;
        }

        var distance = closestPoint.DistanceTo(point);

        // A target that lies on the curve shortens the tray, because the negative distance moves
        // the end back against the connector's BasisZ. For example, a point 1000 mm inside an end
        // gives a distance of about -3.28 ft, so that end moves 1000 mm inward.
        if (locationCurve.Curve.IsPointOnCurve(point))
        {
            distance = -distance;
        }

        var end = cableTray.CollectConnectors().GetClosest(point);
        // Moves the connector nearest the target along its own BasisZ by the signed distance, in
        // internal feet. The result replaces the curve end chosen below.
        var movedEnd = end.Origin.MoveAlongVector(end.CoordinateSystem.BasisZ, distance);

        // Keeps the end farther from the target fixed and rebuilds the line from the moved end, so
        // the start-to-end direction of the curve is kept.
        if (closestPoint.DistanceTo(curveEnd1) < closestPoint.DistanceTo(curveEnd2))
        {
            locationCurve.Curve = Line.CreateBound(movedEnd, curveEnd2);
        }
        else
        {
            locationCurve.Curve = Line.CreateBound(curveEnd1, movedEnd);
        }
    }

    /// <summary>
    /// It Should be used with cable tray fitting
    /// that has connector with ID 1 as a origin connector
    /// (ID 2 is not using CoordinateSystem.BasisZ properly)
    /// </summary>
    public static void UpdateRotation(this Element cableTray, Element straightFitting, int connectorId)
    {
        IsNotNullAndCableTrayCategory(cableTray);
        IsNotNullAndCableTrayFittingCategory(straightFitting);

        // The reference is the negated BasisX of the fitting's connector 1. The tray's connector 0
        // BasisX is turned towards it.
        var referenceVectorX = straightFitting.ConstructReferenceVectorFromStraightFitting();

        // The signed angle is discarded; callers that need it call UpdateVerticalRotation
        // directly.
        _ = cableTray.UpdateVerticalRotation(referenceVectorX, connectorId);
    }

    /// <summary>
    /// Should be used with cable tray with connector ID 0 as the origin connector
    /// (This allows for proper rotation according to the XYZ axes).
    /// </summary>
    /// <returns>Rotation angle in radians</returns>
    public static double UpdateVerticalRotation(this Element cableTray, XYZ referenceVectorX, int connectorId = 0)
    {
        // Only connector 0 is accepted, and any other ID throws before the element is checked.
        if (connectorId != 0)
        {
            throw new ArgumentException("This method is optimized to work with cable tray Connector with id 0.");
        }

        IsNotNullAndCableTrayCategory(cableTray);

        if (referenceVectorX is null) throw new ArgumentNullException(nameof(referenceVectorX));

        var connector = cableTray.CollectConnectors().TryGetById(connectorId);
        var basisX = connector?.CoordinateSystem.BasisX;

        if (basisX is null) throw new InvalidOperationException("Basis X vector is null.");

        var angle = basisX.AngleTo(referenceVectorX);

        // The tray is already aligned, so no rotation is made and the near-zero angle is still
        // returned.
        if (!angle.IsAlmostEqual(0))
        {
            var locationCurve = cableTray.Location as LocationCurve;

            if (locationCurve == null)
            {
                throw new InvalidOperationException("Cable tray does not have a valid location curve.");
            }

            Line line = Line.CreateBound(
                locationCurve.Curve.GetEndPoint(0),
                locationCurve.Curve.GetEndPoint(1));

            var quadrant = referenceVectorX.GetQuadrant();

            // AngleTo is unsigned (0 to π), so the sign comes from the reference vector's
            // quadrant, and quadrants 3 and 4 rotate the other way. The returned angle carries
            // that sign.
            if (quadrant is 3 or 4) angle = -angle;

            // Rotates the tray about its own centre line, which rolls it without moving its ends.
            // This needs an open transaction.
            ElementTransformUtils.RotateElement(cableTray.Document, cableTray.Id, line, angle);
        }

        return angle;
    }
    #endregion

    #region Location Related Extension Methods
    public static XYZ GetEndPoint(this Element cableTray, int endId)
    {
        return cableTray.TryGetEndPoint(endId) ?? throw new InvalidOperationException($"Connector with ID {endId} not found in the cable tray.");
    }

    public static XYZ? TryGetEndPoint(this Element cableTray, int endId)
    {
        IsNotNullAndCableTrayCategory(cableTray);
        var connectors = cableTray.CollectConnectors();

        if (connectors is null)
        {
            return null;
        }

        return connectors.TryGetById(endId)?.Origin;
    }
    #endregion

    #region Category Checks
    public static bool IsCableTray(this Element element)
    {
        if (IsElementOrCategoryNull(element))
        {
            return false;
        }

        return element.Category.Id.AreEquals(BuiltInCategory.OST_CableTray);
    }

    private static void IsNotNullAndCableTrayCategory(Element element)
    {
        element.ThrowIfNull(nameof(element));

        if (!element.IsCableTray())
        {
            throw new ArgumentException("Element is not of category Cable Tray", nameof(element));
        }
    }
    #endregion

    #region CABLE TRAY
    private static (bool IsUpdateSuccess, bool IsBelowMinValue) SetCableTrayDimension(double value, Parameter? parameter)
    {
        // A missing or read-only parameter reports (false, false), even when the value is below
        // the minimum.
        if (parameter == null || parameter.IsReadOnly)
        {
            return (false, false);
        }

        // Input is in millimetres. Anything under 25 mm, including zero and negatives, is written
        // as 25 mm and flagged. For example, 10 sets 25 mm (about 0.082 ft) with IsBelowMinValue
        // true.
        if (value < 25)
        {
            double minValue = 25;
            return(parameter.Set(minValue.FromMillimeters()), IsBelowMinValue: true);
        }

        // Parameter.Set returns false when Revit does not accept the value, and that result is
        // passed through. Writing needs an open transaction.
        return (parameter.Set(value.FromMillimeters()), IsBelowMinValue: false);
    }
    #endregion

    #region ShareCALLED
    /// <summary>
    /// Vertical Angle will not be set if it is a call is for cable tray fitting
    /// </summary>
    public static (bool IsWidthUpdate, bool IsHeightUpdate) UpdateTrayOrFittingDimensions(this Element trayOrFitting,
        ICableTrayOrFittingConfiguration configuration)
    {
        // Dispatches on category. The fitting path writes family parameters by name, and the tray
        // path writes built-in parameters with a 25 mm floor.
        IsNotNullAndCableTrayOrCableTrayFittingCategory(trayOrFitting);
        configuration.ThrowIfNull(nameof(configuration));

        if (trayOrFitting.IsCableTray())
        {
            return UpdateTrayOrFittingDimensions(trayOrFitting, configuration.Height, configuration.Width);
        }
        //is CableTrayFitting
        return trayOrFitting.CableTrayFittingUpdateDimensions(configuration);
    }

    /// <summary>
    /// Retrieves the vertical offset from the specified element.
    /// </summary>
    /// <remarks>
    /// This method does not check if the element is cable tray or fitting
    /// hence it should be used with precaution.
    /// </remarks>
    /// <param name="trayOrFitting">
    /// The element from which to retrieve the offset. 
    /// This element must be of category "Cable Tray" or "Cable Tray Fitting".
    /// </param>
    /// <returns>
    /// The offset from level as a double value in feet, or null if the specified element is
    /// not a valid cable tray or fitting.
    /// </returns>
    public static double? GetLevelOffset(this Element trayOrFitting)
    {
        IsNotNullAndCableTrayOrCableTrayFittingCategory(trayOrFitting);

        if (trayOrFitting.IsCableTray())
        {
            // Offset is read in internal feet, and is null when the element lacks the parameter.
            return trayOrFitting.get_Parameter(BuiltInParameter.RBS_CABLETRAY_BOTTOM_OFFSET_PARAM)?.AsDouble();
        }
        else if (trayOrFitting.IsCableTrayFitting())
        {
            return trayOrFitting.get_Parameter(BuiltInParameter.RBS_CTC_BOTTOM_PARAM)?.AsDouble();
        }
        else
        {
            return null;
        }
    } 
    #endregion

    #region GET STRAIGHT ORIENTATION

    /// <summary>
    /// USE WITH CAUTION
    /// Elements such as verification circle, or bended parts are horizontal
    /// </summary>
    public static Orientation GetStraightOrientation(this Element trayOrFitting, double tolerance = 5)
    {
        IsNotNullAndCableTrayOrCableTrayFittingCategory(trayOrFitting);

        var connectors = trayOrFitting.CollectConnectors();

        // Elements with one, three or more End connectors are Undefined.
        if (connectors.Size != 2) return Orientation.Undefined;

        Connector? zDirectionConnector=null;
        Connector? oppositeZConnector = null;
        XYZ? zDirectionLocation = null;
        XYZ? oppositeZlocation = null;

        // Trays use connectors 0 and 1, and fittings use 1 and 2. The two BasisZ vectors must
        // point in opposite directions, or the result is Undefined.
        if (trayOrFitting.IsCableTray())
        {
            zDirectionConnector = connectors.TryGetById(0);
            oppositeZConnector = connectors.TryGetById(1);
            zDirectionLocation = zDirectionConnector?.Origin;
            oppositeZlocation = oppositeZConnector?.Origin;
        }
        else if (trayOrFitting.IsCableTrayFitting())
        {
            zDirectionConnector = connectors.TryGetById(1);
            oppositeZConnector= connectors.TryGetById(2);
            zDirectionLocation = zDirectionConnector?.Origin;
            oppositeZlocation = oppositeZConnector?.Origin;
        }

        //Control if connectors are not properly initialized
        if (zDirectionLocation is null ||  oppositeZlocation is null) return Orientation.Undefined;

        var directionVector = zDirectionConnector?.CoordinateSystem.BasisZ;

        if (directionVector is null) return Orientation.Undefined;

        var BasisZrelation = oppositeZConnector?.CoordinateSystem.BasisZ.RelationToVector(directionVector);

        if (BasisZrelation != VectorRelation.Opposite) return Orientation.Undefined;

        var deltaZ = Math.Abs(zDirectionLocation.Z - oppositeZlocation.Z);

        // The element is Horizontal when the two connector origins differ in height by at most
        // tolerance millimetres; the default of 5 mm is about 0.0164 ft. Any larger rise counts as
        // Vertical, sloped runs included.
        if (deltaZ <= tolerance.FromMillimeters()) return Orientation.Horizontal;

        return Orientation.Vertical;
    }

    #endregion

    #region Category Checks
    private static void IsNotNullAndCableTrayOrCableTrayFittingCategory(Element element)
    {
        element.ThrowIfNull(nameof(element));

        if (!element.IsCableTrayOrCableTrayFitting())
        {
            throw new ArgumentException("Element is not of category Cable Tray or Cable Tray Fitting", nameof(element));
        }
    }

    public static bool IsCableTrayOrCableTrayFitting(this Element element)
    {
        if (IsElementOrCategoryNull(element))
        {
            return false;
        }

        return element.Category.Id.AreEquals(BuiltInCategory.OST_CableTray) ||
               element.Category.Id.AreEquals(BuiltInCategory.OST_CableTrayFitting);
    }

    #endregion

    #region CABLE TRAY FITTING
    /// <summary>
    /// Vertical Angle will not be set!
    /// </summary>
    public static (bool IsWidthUpdate, bool IsHeightUpdate) CableTrayFittingUpdateDimensions(this Element fitting,
        ICableTrayOrFittingConfiguration configuration)
    {
        configuration.ThrowIfNull(nameof(configuration));

        IsNotNullAndCableTrayFittingCategory(fitting);

        var heightParam = GetFamilyParameter(fitting, CableTrayFittingsParameters.CableTrayHeight.GetParameterName());
        var widthParam = GetFamilyParameter(fitting, CableTrayFittingsParameters.CableTrayWidth.GetParameterName());

        var isHeigthUpdate = false;
        var isWidthUpdate = false;

        // Fitting sizes are family parameters found by name, not built-in parameters. They are
        // written as given, without the 25 mm floor used for trays. A missing or read-only
        // parameter leaves its flag false.
        if (heightParam is not null && !heightParam.IsReadOnly)
        {
            isHeigthUpdate = heightParam.Set(configuration.Height.FromMillimeters());
        }

        if (widthParam is not null && !widthParam.IsReadOnly)
        {
            isWidthUpdate = widthParam.Set(configuration.Width.FromMillimeters());
        }

        return (isWidthUpdate, isHeigthUpdate);
    }

    /// <summary>
    /// Try to get the dimensions of a CableTrayFitting element.
    /// </summary>
    /// <param name="fitting">The CableTrayFitting element.</param>
    /// <returns>
    /// A tuple containing the heigth and the width of the CableTrayFitting,
    /// or null if the required parameters are not present.
    /// </returns>
    public static (double height, double width)? TryGetDimensions(this Element fitting)
    {
        IsNotNullAndCableTrayFittingCategory(fitting);

        var heightParam = GetFamilyParameter(fitting, CableTrayFittingsParameters.CableTrayHeight.GetParameterName());
        var widthParam = GetFamilyParameter(fitting, CableTrayFittingsParameters.CableTrayWidth.GetParameterName());

        // Values come back in Revit internal units (feet), not the millimetres used when setting
        // them, and in (height, width) order. The result is null when either parameter is missing.
        if (heightParam is not null && widthParam is not null)
        {
            return (heightParam.AsDouble(), widthParam.AsDouble());
        }

        return null;
    }

    /// <summary>
    /// Constructs a reference vector based on the straight that is placed on the tray
    /// </summary>
    /// <returns>Revit.XYZ - reference vector</returns>
    /// <exception cref="InvalidOperationException"></exception>
    public static XYZ ConstructReferenceVectorFromStraightFitting(this Element straight)
    {
        IsNotNullAndCableTrayFittingCategory(straight);

        var connector = straight.CollectConnectors().TryGetById(1);
        var connectorTransform = connector?.CoordinateSystem;

        connectorTransform.ThrowIfNull("connectorTransform", p => $"Connector transform is null. Cannot construct reference vector.");
        connector.ThrowIfNull("connector", p => $"Connector is null. Cannot construct reference vector.");

        return connectorTransform.BasisX.Negate();
    }

    public static bool IsCableTrayFitting(this Element element)
    {
        if (IsElementOrCategoryNull(element))
        {
            return false;
        }

        return element.Category.Id.AreEquals(BuiltInCategory.OST_CableTrayFitting);
    }

    private static void IsNotNullAndCableTrayFittingCategory(Element element)
    {
        element.ThrowIfNull(nameof(element));
        if (!element.IsCableTrayFitting())
        {
            throw new ArgumentException("Element is not of category Cable Tray Fitting", nameof(element));
        }
    }

    #endregion

    #region CONNECTIONS

    public static void TryDisconnect(this Element element, out Connector? startConnection, out Connector? endConnection, int startConnectionId = 0, int endConnectionId = 1)
    {
        startConnection = null;
        endConnection = null;

        // An element with no connectors leaves both outputs null. Any count other than two throws.
        var connectors = element.CollectConnectors();

        if (!connectors.Any())
        {
            return;
        }

        if (connectors.Size != 2)
        {
            throw new ArgumentException("This method only suppert element with 2 connectors.");
        }

        var startConnector = connectors.TryGetById(startConnectionId);
        var endConnector = connectors.TryGetById(endConnectionId);

        if (startConnector is not null)
        {
            startConnection = startConnector.TryDisconnect();
        }

        if (endConnector is not null)
        {
            endConnection = endConnector.TryDisconnect();
        }
    }

    /// <summary>
    /// Lazy iterator: nothing is disconnected until the caller enumerates. For each connector, its
    /// partners on other elements are yielded first, and the disconnect pass runs only once
    /// enumeration moves past them. A caller that stops early, for example with First, leaves the
    /// remaining connections in place.
    /// </summary>
    public static IEnumerable<Connector> TryDisconnect(
        this Element element,
        ConnectorType type = ConnectorType.End)
    {
        var connectors = element.CollectConnectors(type: type);

        if (connectors is null || connectors.Size == 0)
        {
            yield break;
        }

        foreach (var connector in connectors)
        {
            if (connector is not Connector origin || !origin.IsValidObject)
            {
                continue;
            }

            var connectedConnectors = origin.AllRefs;

            var enumerator = connectedConnectors.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if (enumerator.Current is not Connector c || !c.IsValidObject)
                {
                    continue;
                }

                if (c.Owner.Id == origin.Owner.Id)
                {
                    continue;
                }

                yield return c;
            }

            // Rewinds the same AllRefs enumerator to walk the refs a second time, this time
            // disconnecting each one from origin.
            enumerator.Reset();

            while (enumerator.MoveNext())
            {
                if (enumerator.Current is not Connector c)
                {
                    continue;
                }

                origin.DisconnectFrom(c);
            }
        }
    }

    public static IEnumerable<ElementId> GetConnectedElements(this Element element)
    {
        var connectors = element.CollectConnectors();

        if (!connectors.Any())
        {
            yield break;
        }

        // Yields one ID per connected End connector, so an element joined at both ends by the same
        // neighbour appears twice; duplicates are not removed. Links back to the same element are
        // skipped.
        foreach (var e in connectors)
        {
            if (e is not Connector connectorOrigin || !connectorOrigin.IsConnected)
            {
                continue;
            }

            var connectedConnector = connectorOrigin.TryGetConnected();

            if (connectedConnector is null)
            {
                continue;
            }

            if (connectorOrigin.Owner.Id.Equals(connectedConnector.Owner.Id))
            {
                continue;
            }

            yield return connectedConnector.Owner.Id;
        }
    }

    public static IEnumerable<Connector> GetConnectedConnectors(this Element element)
    {
        // Because this is an iterator, the check runs only on first enumeration. A deleted element
        // throws here, while GetConnectedElements yields nothing for it.
        if (!element.IsValidAndNotNull())
        {
            throw new ArgumentNullException(nameof(element));
        }

        var connectors = element.CollectConnectors();

        if (!connectors.Any())
        {
            yield break;
        }

        foreach (var e in connectors)
        {
            if (e is not Connector connectorOrigin || !connectorOrigin.IsConnected)
            {
                continue;
            }

            var connectedConnector = connectorOrigin.TryGetConnected();

            if (connectedConnector is null)
            {
                continue;
            }

            if (connectorOrigin.Owner.Id.Equals(connectedConnector.Owner.Id))
            {
                continue;
            }

            yield return connectedConnector;
        }
    }

    /// <summary>
    /// Tolerance is in millimetres (default 1 mm) and is compared between connector origins. A
    /// null, deleted or ownerless target returns false without changing anything.
    /// </summary>
    public static bool TryReconnecting(this Element element, Connector connector, double tolerance = 1, IEnumerable<int>? ignoredConnectors = null)
    {
        if (connector is null || !connector.IsValidObject || connector.Owner.Id == ElementId.InvalidElementId)
        {
            return false;
        }

        return TryReconnect(element.CollectConnectors(), connector, tolerance, ignoredConnectors);
    }

    public static bool TryReconnecting(this Element element, Element connectedElement, double tolerance = 1, IEnumerable<int>? ignoredConnectors = null)
    {
        var connectors = element.CollectConnectors();

        // Stops after the first successful connection, so at most one joint is made per call. The
        // ignored IDs apply to connectedElement's connectors, not this element's.
        foreach (Connector connector in connectors)
        {
            if (TryReconnect(connectedElement.CollectConnectors(), connector, tolerance, ignoredConnectors))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only End connectors are collected by default; other connector kinds need the type argument.
    /// An element without a connector manager yields an empty set, never null.
    /// </summary>
    public static ConnectorSet CollectConnectors(this Element element,
        ConnectorFilter filter = ConnectorFilter.All,
        ConnectorType type = ConnectorType.End)
    {
        if (element is null)
        {
            throw new ArgumentNullException(nameof(element));
        }
        var connectors = new ConnectorSet();

        var connectorManager = element.GetConnectorManager();

        if (connectorManager is null)
        {
            return new ConnectorSet();
        }

        var enumerator = connectorManager.Connectors.GetEnumerator();

        while (enumerator.MoveNext())
        {
            if (enumerator.Current is not Connector connector)
            {
                continue;
            }

            if (connector.ConnectorType != type)
            {
                continue;
            }

            if (!PassesFilter(filter, connector))
            {
                continue;
            }

            connectors.Insert(connector);
        }

        return connectors;
    }

    /// <summary>
    /// Only cable trays and family instances with an MEPModel have a manager here. Every other
    /// element, and any null or invalid one, returns null.
    /// </summary>
    public static ConnectorManager? GetConnectorManager(this Element element)
    {
        if (!element.IsValidAndNotNull())
        {
            return null;
        }

        ConnectorManager? connectorManager = null;

        if (element is CableTray cableTray)
        {
            connectorManager = cableTray.ConnectorManager;
        }
        else if (element is FamilyInstance familyInstance)
        {
            if (familyInstance.MEPModel is null)
            {
                return null;
            }

            connectorManager = familyInstance.MEPModel.ConnectorManager;
        }

        return connectorManager;
    }

    #region Helper Methods for Connectors
    private static bool TryReconnect(ConnectorSet connectors, Connector targetConnector,
        double tolerance, IEnumerable<int>? ignoredConnectors)
    {
        if (targetConnector is null)
        {
            return false;
        }

        foreach (Connector connector in connectors)
        {
            // The first candidate that meets every condition is connected and the search stops. It
            // must not be ignored, must lie within tolerance millimetres of the target, must not
            // already be joined to it, must belong to another element, and must face the target
            // (BasisZ opposite).
            if (IsConnectorValidForConection(connector, ignoredConnectors)
                && connector.Origin.IsAlmostEqualTo(targetConnector.Origin, tolerance.FromMillimeters())
                && !connector.IsConnectedTo(targetConnector)
                && connector.Owner.Id != targetConnector.Owner.Id
                && ConnectorsOpposite(connector, targetConnector))
            {
                targetConnector.ConnectTo(connector);
                return true;
            }
        }

        return false;
    }


    private static bool ConnectorsOpposite(Connector connector1, Connector connector2)
    {
        return connector1.CoordinateSystem.BasisZ.RelationToVector(connector2.CoordinateSystem.BasisZ) == VectorRelation.Opposite;
    }

    private static bool PassesFilter(ConnectorFilter filter, Connector connector) => filter switch
    {
        ConnectorFilter.All => true,
        ConnectorFilter.Connected => connector.IsConnected,
        ConnectorFilter.Open => !connector.IsConnected,
        _ => false
    };

    private static bool IsConnectorValidForConection(
       Connector connector,
       IEnumerable<int>? ignoredConnectors)
    {
        return connector is not null &&
            connector.Owner.Id != ElementId.InvalidElementId &&
            (ignoredConnectors is null || !ignoredConnectors.Contains(connector.Id));
    }
    #endregion
    #endregion

    #region TRY GET TYPE/FAMILY

    /// <summary>
    /// Retrieves the family symbol associated with the specified element.  
    /// </summary>
    /// <param name="element">The element from which to retrieve the family symbol. Cannot be <see langword="null"/>.</param>
    /// <returns>The <see cref="FamilySymbol"/> associated with the specified element.</returns>
    /// <exception cref="ArgumentNullException">Thrown if the <paramref name="element"/> parameter is <see langword="null"/>.</exception>
    /// <exception cref="InvalidOperationException">Thrown if the specified element does not have a valid <see cref="FamilySymbol"/>.</exception>
    public static FamilySymbol GetSymbol(this Element element)
    {
        if (element is null)
        {
            throw new ArgumentNullException(nameof(element));
        }

        var strMsg = "Element does not have valid FamilySymbol.";

        // FamilySymbol is matched first, so the ElementType case only sees other types and always
        // throws there.
        switch (element)
        {
            case FamilySymbol familySymbol:
                return familySymbol;

            case ElementType t:
                return t as FamilySymbol ?? throw new InvalidOperationException(strMsg);

            case FamilyInstance instance:
                return instance.GetElementType() as FamilySymbol ?? throw new InvalidOperationException(strMsg);
            default:
                throw new InvalidOperationException(strMsg);
        }
    }

    /// <summary>
    /// Tries to retrieve the <see cref="FamilySymbol"/> associated with the specified element.
    /// </summary>
    /// <param name="element">The element from which to attempt retrieving the <see cref="FamilySymbol"/>.  Can be <see langword="null"/>.</param>
    /// <returns>The <see cref="FamilySymbol"/> if the element is a <see cref="FamilySymbol"/> or derives from one;  otherwise,
    /// <see langword="null"/>.</returns>
    public static FamilySymbol? TryGetSymbol(this Element element)
    {
        if (element is null)
        {
            return null;
        }

        switch (element)
        {
            case FamilySymbol familySymbol:
                return familySymbol;

            case ElementType t:
                return t as FamilySymbol;

            case FamilyInstance instance:
                return instance.GetElementType() as FamilySymbol;

            default:
                return null;
        }
    }

    /// <summary>
    /// Retrieves the element type of the specified element.
    /// </summary>
    /// <param name="element">The element for which to retrieve the element type. Cannot be <see langword="null"/>.</param>
    /// <returns>The <see cref="ElementType"/> associated with the specified element.</returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="element"/> is <see langword="null"/>.</exception>
    /// <exception cref="InvalidOperationException">Thrown if the specified element does not have a valid type ID or if no element type is associated with the
    /// specified element.</exception>
    public static ElementType GetElementType(this Element element)
    {
        var elementId = element.GetTypeId();

        if (elementId == ElementId.InvalidElementId)
        {
            throw new InvalidOperationException($"Element of type {element} does not have a valid {nameof(ElementType)}.");
        }

        return element.Document.GetElement(elementId) as ElementType ??
            throw new InvalidOperationException($"Element of type {element} does not have a FamilySymbol.");
    }

    /// <summary>
    /// Attempts to retrieve the <see cref="ElementType"/> associated with the specified element.
    /// </summary>
    /// <remarks>
    /// This method retrieves the <see cref="ElementType"/> associated with the element's type ID.  If the element  does not
    /// have a valid <see cref="ElementId"/> associated with its type, or if the  type ID does not
    /// correspond to a valid <see cref="ElementType"/>, the method returns <see langword="null"/>.  This ensures that
    /// the method will always return a valid <see cref="ElementType"/> or <see langword="null"/>.
    /// </remarks>
    /// <param name="element">The element from which to retrieve the <see cref="ElementType"/>.  Can be <see langword="null"/>.</param>
    /// <returns>An <see cref="ElementType"/> representing the type of the specified element if a valid type is found;
    /// otherwise, <see langword="null"/>.</returns>
    public static ElementType? TryGetElementType(this Element element)
    {
        if (element is null)
        {
            return null;
        }

        var elementId = element.GetTypeId();

        if (elementId == ElementId.InvalidElementId)
        {
            return null;
        }

        return element.Document.GetElement(elementId) as ElementType;
    }

    /// <summary>
    /// Retrieves the type name of the specified element.
    /// </summary>
    /// <param name="element">The element from which to retrieve the type name. Cannot be <see langword="null"/>.</param>
    /// <returns>The name of the type of the specified element.</returns>
    public static string GetTypeName(this Element element)
    {
        return element.GetElementType().Name;
    }

    /// <summary>
    /// Attempts to retrieve the type name of the specified element.
    /// </summary>
    /// <param name="element">The element from which to retrieve the type name. Can be <see langword="null"/>.</param>
    /// <returns>The type name of the specified element if available; otherwise, an empty string.</returns>
    public static string TryGetTypeName(this Element element)
    {
        return element.TryGetElementType()?.Name ?? string.Empty;
    }

    /// <summary>
    /// Retrieves the name of the family associated with the specified element.
    /// </summary>
    /// <remarks>
    /// This method relies on the <see cref="ElementType.FamilyName"/> property of the
    /// element's <see cref="FamilySymbol"/> to determine the family name. Ensure that the
    /// element has a valid <see cref="FamilySymbol"/> before calling this method.
    /// </remarks>
    /// <param name="element">The element for which to retrieve the family name. Must not be null.</param>
    /// <returns>The name of the family associated with the specified element.</returns>
    public static string GetFamilyName(this Element element)
    {
        return element.GetSymbol().FamilyName;
    }

    /// <summary>
    /// Retrieves the family name of the specified element, if available.
    /// </summary>
    /// <remarks>
    /// This method attempts to extract the family name from the element's underlying type or family symbol.
    /// If the element does not support a family name (e.g., it is not associated with a family),
    /// the method will return <see langword="null"/> or an empty value.
    /// </remarks>
    /// <param name="element">The <see cref="Element"/> from which to retrieve the family name.  Can be <see langword="null"/>.</param>
    /// <returns>The family name of the specified element if it has one; otherwise, an empty string.</returns>
    public static string TryGetFamilyName(this Element element)
    {
        return element.TryGetSymbol()?.FamilyName ?? string.Empty;
    }

    /// <summary>
    /// Retrieves the family name and type name of the specified element, separated by a colon (':').
    /// </summary>
    /// <param name="element">The element from which to retrieve the family and type names. Cannot be <see langword="null"/>.</param>
    /// <returns>A string containing the family name and type name of the specified element, separated by ' : '.</returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="element"/> is <see langword="null"/>.</exception>
    public static string GetFamilyAndTypeName(this Element element)
    {
        if (element is null)
        {
            throw new ArgumentNullException(nameof(element));
        }

        // Throws if either the family symbol or the element type cannot be found.
        return $"{element.GetFamilyName()} : {element.GetTypeName()}";
    }

    /// <summary>
    /// Retrieves the concatenated family name and type name of the specified element.
    /// </summary>
    /// <remarks>
    /// This method combines the family name and type name of the element, separated by a colon (':').
    /// If the element does not have a valid family name or type name, the method will still return a string
    /// with the available information, but the format will remain consistent.
    /// </remarks>
    /// <param name="element">The <see cref="Element"/> from which to retrieve the family and type names.  Can be <see langword="null"/>.</param>
    /// <returns>A string representing the family name and type name of the element, separated by a colon.  Returns an
    /// empty string if <paramref name="element"/> is <see langword="null"/>.</returns>
    public static string TryGetFamilyAndTypeName(this Element element)
    {
        if (element is null)
        {
            return string.Empty;
        }
        // Missing parts become empty strings, so an element with neither name gives " : ".
        return $"{element.TryGetFamilyName()} : {element.TryGetTypeName()}";
    }
    #endregion

    #region Location and Length Related
    public static XYZ GetLocation(this Element element)
    {
        if (element is null)
        {
            throw new ArgumentNullException(nameof(element));
        }
        var connectorList = element.CollectConnectors().ToList();

        // An element without connectors throws; Location is never consulted.
        if (!connectorList?.Any() ?? false)
        {
            throw new InvalidOperationException("element has no connectors.");
        }
        if (connectorList!.Count == 1)
        {
            return connectorList[0].Origin;
        }
        // Returns the midpoint of the first and last connectors in set order; for example, origins
        // (0,0,0) and (10,0,0) give (5,0,0). With more than two connectors, the ones in between
        // are ignored.
        if (connectorList.Count >= 2)
        {
            var p1 = connectorList.First().Origin;
            var p2 = connectorList.Last().Origin;

            if (p1.IsAlmostEqualTo(p2))
            {
                return p1;
            }

            return Line.CreateBound(p1, p2).GetPointOnCurve(0.5);
        }

        return null;
    }

    /// <summary>
    /// Returns element length based on furthest connectors
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    public static double GetLength(this Element element)
    {
        if (element is null)
        {
            throw new ArgumentNullException(nameof(element));
        }

        var connectorList = element.CollectConnectors().ToList();


        if (connectorList is null || !connectorList.Any())
        {
            throw new InvalidOperationException("element has no connectors.");
        }

        if (connectorList.Count == 1)
        {
            return 0;
        }

        // Distance, in internal feet, between the first and last connectors in set order. A single
        // connector gives 0.
        if (connectorList.Count >= 2)
        {
            var p1 = connectorList.First().Origin;
            var p2 = connectorList.Last().Origin;
            return p1.DistanceTo(p2);
        }

        return 0;
    }

    private static bool IsElementOrCategoryNull(Element element)
    {

        if (element is null)
        {
            return true;
        }

        // An element without a category fails every category check instead of throwing.
        return element.Category is null;
    }

    /// <summary>
    /// Tries to get the element location as an XYZ point.
    /// </summary>
    /// <param name="element">The element from which to get the location.</param>
    /// <param name="useConnector">If true, attempts to get the location from connectors first.</param>
    /// <returns>The XYZ location of the element, or null if not available.</returns>
    public static XYZ? TryGetLocationPoint(this Element element, bool useConnector = false)
    {
        element.ThrowIfNull(nameof(element));
        XYZ? location = null;

        // With useConnector, the first connector's origin is returned even when it is null, with
        // no fallback to Location.
        if (useConnector)
        {
            var connector = element.CollectConnectors().FirstOrDefault();
            location = connector?.Origin;
            return location;
        }

        // Curve-based elements such as trays give null here; TryGetLocationAsPoint handles them.
        if (element.Location is LocationPoint locationPoint)
        {
            location = locationPoint.Point;
        }

        return location;
    }

    /// <summary>
    /// Gets the element location as an XYZ point, throwing if not available.
    /// </summary>
    /// <param name="element">The element from which to get the location.</param>
    /// <returns>The XYZ location of the element.</returns>
    public static XYZ GetLocationPoint(this Element element, bool useConnector = false)
    {
        XYZ? location = TryGetLocationPoint(element, useConnector);
        if (location is not null)
        {
            return location;
        }

        throw new InvalidOperationException($"Element {element.Id} does not have a valid location point.");
    }

    /// <summary>
    /// Tries to get the element location as an XYZ point, using the midpoint of a location curve.
    /// </summary>
    /// <param name="element">The element from which to get the location.</param>
    /// <returns>The XYZ location of the element, or null if not available.</returns>
    public static XYZ? TryGetLocationAsPoint(this Element element, bool useConnectors = false)
    {
        element.ThrowIfNull(nameof(element));

        if (useConnectors)
        {
            return element.TryGetLocationAsPointUsingConnectors();
        }

        XYZ? location = null;

        if (element.Location is LocationPoint)
        {
            location = (element.Location as LocationPoint)?.Point;
        }

        if (element.Location is LocationCurve locationCurve)
        {
            location = locationCurve.Curve.GetPointOnCurve(0.5);
        }

        return location;
    }

    public static XYZ? TryGetLocationAsPointUsingConnectors(this Element element)
    {
        element.ThrowIfNull(nameof(element));

        //use connectors to determine the location    
        var connectors = element.CollectConnectors();

        if (!connectors.Any())
        {
            return null;
        }

        if (connectors.Count() == 1)
        {
            return connectors.First().Origin;
        }

        // Two connectors give the point halfway between their origins.
        if (connectors.Count() == 2)
        {
            var connectorList = connectors.ToList();
            var p1 = connectorList[0].Origin;
            var p2 = connectorList[1].Origin;
            return (p1 + p2) / 2;
        }

        // With more than two connectors this is the plain average of the origins; for example,
        // (0,0,0), (6,0,0) and (0,3,0) give (2,1,0).
        if (connectors.Count() > 2)
        {
            var locationAverage = XYZ.Zero;

            foreach (Connector connector in connectors)
            {
                locationAverage += connector.Origin;
            }

            locationAverage /= connectors.Count();
            return locationAverage;
        }

        return null;
    }
    #endregion

    #region Color Override
    /// <summary>
    /// Resets the graphic overrides for the specified element in the given view.
    /// </summary>
    /// <param name="element">The element whose graphic overrides are to be reset. Cannot be null.</param>
    /// <param name="view">The view in which the graphic overrides will be applied. Cannot be null.</param>
    /// <returns>The same <paramref name="element"/> instance, with its graphic overrides reset in the specified <paramref
    /// name="view"/>.</returns>
    public static Element ResetGraphicOverrides(this Element element, View view)
    {
        // Default OverrideGraphicSettings clears every override of the element in this view.
        var graphicOverrides = new OverrideGraphicSettings();
        view.SetElementOverrides(element.Id, graphicOverrides);

        return element;
    }

    public static Element OverrideColor(this Element element, View view, Color colorOverride = null, bool overrideLineColors = false)
    {
        element.ThrowIfNull(nameof(element));

        var fillPattern = element.Document.GetSolidFillPattern();

        // With no colour given, a random entry from s_colors is picked on every call, so repeated
        // calls on the same element can change its colour.
        var color = colorOverride ?? s_colors[new Random().Next(s_colors.Count())];

        // A fresh settings object replaces every override the element had in this view, not only
        // the colour. This needs an open transaction.
        var graphicOverrides = new OverrideGraphicSettings();
        graphicOverrides.SetSurfaceForegroundPatternId(fillPattern.Id);
        graphicOverrides.SetSurfaceForegroundPatternVisible(true);
        graphicOverrides.SetSurfaceForegroundPatternColor(color);

        if (overrideLineColors)
        {
            graphicOverrides.SetProjectionLineColor(color);
        }

        view.SetElementOverrides(element.Id, graphicOverrides);

        return element;
    }

    /// <summary>
    /// List can be expanded with other colors but all colors should be light and semi-transparent to avoid conflicts with other elements in the document.
    /// </summary>
    private static readonly IList<Color> s_colors = new List<Color>(10)
    {
        new (255,0, 0),    // Red
        new (0, 255, 0),    // Green
        new (0, 0, 255),    // Blue
        new (255, 255, 0),  // Yellow
        new (255, 165, 0),  // Orange
        new (128, 0, 128),  // Purple
        new (0, 255, 255),  // Cyan
        new (255, 0, 255),  // Magenta
        new (165, 42, 42),  // Brown
        new (0, 128, 0)     // Dark Green
    };

    #endregion

    #region Object Validity Related
    /// <summary>
    /// Retrieves a parameter from the specified element that matches the given parameter name and satisfies the specified
    /// predicate.
    /// </summary>
    /// <remarks>This method iterates through all parameters of the specified element. A parameter is returned 
    /// if its name matches <paramref name="parameterName"/> and the <paramref name="predicate"/> returns <see
    /// langword="true"/> for that parameter. If no parameter matches the criteria, the method returns  <see
    /// langword="null"/>.</remarks>
    /// <param name="element">The element to search for the parameter. Must not be <see langword="null"/>.</param>
    /// <param name="parameterName">The name of the parameter to retrieve. The name must match exactly, including case sensitivity.</param>
    /// <param name="predicate">A function that defines additional conditions the parameter must satisfy. The parameter is included in the
    /// result only if the predicate returns <see langword="true"/> for it.</param>
    /// <returns>The <see cref="Parameter"/> that matches the specified name and satisfies the predicate,  or <see
    /// langword="null"/> if no such parameter is found.</returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="element"/> is <see langword="null"/>.</exception>
    public static Parameter? GetParameterIfPasses(this Element element, string parameterName, Func<Parameter, bool> predicate)
    {
        if (element is null)
        {
            throw new ArgumentNullException(nameof(element));
        }

        foreach (Parameter parameter in element.Parameters)
        {
            // Returns the first parameter, in element.Parameters order, whose name matches exactly
            // (case-sensitive) and passes the predicate. Later parameters with the same name are
            // never reached.
            if (parameter.Definition.Name == parameterName && predicate.Invoke(parameter))
            {
                return parameter;
            }
        }

        return null;
    }

    /// <summary>
    /// Retrieves a family parameter with the specified name from the given element.
    /// </summary>
    /// <remarks>This method only searches for parameters that are not project parameters.  If the element
    /// does not have a matching family parameter, the method returns <see langword="null"/>.</remarks>
    /// <param name="element">The <see cref="Element"/> from which to retrieve the parameter. Cannot be <see langword="null"/>.</param>
    /// <param name="parameterName">The name of the parameter to retrieve. Cannot be <see langword="null"/> or empty.</param>
    /// <returns>The <see cref="Parameter"/> if a family parameter with the specified name is found;  otherwise, <see
    /// langword="null"/>.</returns>
    public static Parameter? GetFamilyParameter(this Element element, string parameterName)
    {
        // A family parameter and a project parameter can share a name, and the predicate tells
        // them apart.
        return element.GetParameterIfPasses(parameterName, parameter => !parameter.IsProjectParameter());
    }

    /// <summary>
    /// Retrieves a project parameter with the specified name from the given element.
    /// </summary>
    /// <remarks>This method only returns parameters that are explicitly defined as project parameters. If the
    /// element does not have a parameter with the specified name, or if the parameter is not a project parameter, the
    /// method returns <see langword="null"/>.</remarks>
    /// <param name="element">The element from which to retrieve the parameter. Cannot be <see langword="null"/>.</param>
    /// <param name="parameterName">The name of the parameter to retrieve. Cannot be <see langword="null"/> or empty.</param>
    /// <returns>The <see cref="Parameter"/> object representing the project parameter with the specified name,  or <see
    /// langword="null"/> if no such parameter exists.</returns>
    public static Parameter? GetProjectParameter(this Element element, string parameterName)
    {
        return element.GetParameterIfPasses(parameterName, parameter => parameter.IsProjectParameter());
    }

    public static bool IsValid(this Element element)
    {
        // Member access on a null element throws NullReferenceException. IsValidAndNotNull accepts
        // null.
        return element.IsValidObject && element.Id != ElementId.InvalidElementId;
    }

    public static bool IsNotValid(this Element element)
    {
        return !element.IsValidObject || element.Id == ElementId.InvalidElementId;
    }

    public static bool IsValidAndNotNull(this Element element)
    {
        return element is not null && element.IsValidObject && element.Id != ElementId.InvalidElementId;
    }

    public static bool IsNotValidOrNull(this Element element)
    {
        return element is null || !element.IsValidObject || element.Id == ElementId.InvalidElementId;
    }

    public static bool IsValidAndNotNullStrictMode(this Element element)
    {
        // Never returns false; each failed check throws instead.
        if (element is null)
        {
            throw new ArgumentNullException(nameof(element));
        }
        if (!element.IsValidObject)
        {
            throw new ArgumentException("Element is not valid.");
        }
        if (element.Id == ElementId.InvalidElementId)
        {
            throw new ArgumentException("Element ID is invalid.");
        }
        return true;
    }
    #endregion
}
