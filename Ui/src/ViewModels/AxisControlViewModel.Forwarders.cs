/*
 * Gives the axis control view model a set of small static forwarders and two click handlers. Most
 * methods return one fixed PMID member typed as object. They are grouped by control kind (soft
 * limits, configured LEDs, coordinates, zero, home, forced reference, homing LEDs, half buttons
 * and a few general controls), mostly one member per axis X, Y, Z, A, B, C, U, V and W. The two
 * private handlers convert a PMID member to CompositeID and pass it to the class's
 * FunctionHomingSingleAxis. The other helpers wrap constant booleans, Math.Abs,
 * LicenseManager.UsageMode and the WPF application, main window and window owner, where each
 * call's result can be passed to the next. Every method carries NoInlining, so the JIT never folds
 * a body into its callers.
 */
using System;

namespace Ui.ViewModels
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;

    using GalaSoft.MvvmLight;

    using Shared.Models;

    using Ui.Abstract;

    public partial class AxisControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Busi

        /// <summary>
        /// The click goes through FunctionHomingSingleAxis with the PMID value turned into a CompositeID by an
        /// explicit cast. This needs a conversion from PMID to CompositeID to exist. Whichever
        /// identifier is passed here decides what FunctionHomingSingleAxis acts on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnHomeZeroCoordComand()
        {
            // The conversion runs on every click, so FunctionHomingSingleAxis receives a
            // CompositeID value and never sees the PMID member itself.
            this.FunctionHomingSingleAxis((CompositeID)PMID.BtnSoftLimitsV);
        }

        /// <summary>
        /// Takes the same route as the handler above but starts from PMID.BtnSoftLimitsW, so the
        /// target of this click is whatever CompositeID that member converts to. Editing the member
        /// here changes what FunctionHomingSingleAxis acts on without touching the command binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnHomeZeroSoftMachineMinComand()
        {
            this.FunctionHomingSingleAxis((CompositeID)PMID.BtnSoftLimitsW);
        }

        #endregion

        #region Busi

        /// <summary>
        /// Returns a constant true. Because NoInlining keeps the body out of the call site, a
        /// condition built on this call is still evaluated at run time and is not removed as a
        /// known constant.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        /// <summary>
        /// Counterpart of AlwaysTrue with a fixed false. It keeps the same NoInlining rule, so a
        /// branch guarded by this call stays in the compiled code even though it is never taken.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Delegates to Math.Abs for doubles and never throws for any input. For example, -2.5
        /// gives 2.5, negative zero gives positive zero, negative infinity gives positive infinity,
        /// and NaN comes back as NaN.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double AbsoluteValue(double value)
        {
            return Math.Abs(value);
        }

        #endregion

        #region Busi

        /// <summary>
        /// Soft-limit identifiers, one method per axis in the order X, Y, Z, A, B, C, U, V, W. Each
        /// returns its PMID member typed as object, so a caller that needs a PMID must cast the
        /// result back. A cast to an unrelated type fails only at run time with
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnSoftLimitsX()
        {
            return PMID.BtnSoftLimitsX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnSoftLimitsY()
        {
            return PMID.BtnSoftLimitsY;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnSoftLimitsZ()
        {
            return PMID.BtnSoftLimitsZ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnSoftLimitsA()
        {
            return PMID.BtnSoftLimitsA;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnSoftLimitsB()
        {
            return PMID.BtnSoftLimitsB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnSoftLimitsC()
        {
            return PMID.BtnSoftLimitsC;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnSoftLimitsU()
        {
            return PMID.BtnSoftLimitsU;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnSoftLimitsV()
        {
            // BtnSoftLimitsV and BtnSoftLimitsW, returned here and in the next method, are the
            // same members the two click handlers above convert to CompositeID.
            return PMID.BtnSoftLimitsV;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnSoftLimitsW()
        {
            return PMID.BtnSoftLimitsW;
        }

        #endregion

        #region Busi

        /// <summary>
        /// Configured-state LED identifiers, one per axis in the same X through W order as the
        /// soft-limit group. Each method names its member directly, so the order of the methods has
        /// no effect on any returned value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedAxisXConfigured()
        {
            return PMID.LedAxisXConfigured;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedAxisYConfigured()
        {
            return PMID.LedAxisYConfigured;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedAxisZConfigured()
        {
            return PMID.LedAxisZConfigured;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedAxisAConfigured()
        {
            return PMID.LedAxisAConfigured;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedAxisBConfigured()
        {
            return PMID.LedAxisBConfigured;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedAxisCConfigured()
        {
            return PMID.LedAxisCConfigured;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedAxisUConfigured()
        {
            return PMID.LedAxisUConfigured;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedAxisVConfigured()
        {
            return PMID.LedAxisVConfigured;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedAxisWConfigured()
        {
            return PMID.LedAxisWConfigured;
        }

        #endregion

        #region Busi

        /// <summary>
        /// Coordinate identifiers come in one pair per axis: the MCoord member first, then the
        /// plain Coord member, from X through W. That makes eighteen methods, two for each of the
        /// nine axes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisMCoordXId()
        {
            return PMID.AxisMCoordXId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisXCoordId()
        {
            return PMID.AxisXCoordId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisMCoordYId()
        {
            return PMID.AxisMCoordYId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisYCoordId()
        {
            return PMID.AxisYCoordId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisMCoordZId()
        {
            return PMID.AxisMCoordZId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisZCoordId()
        {
            return PMID.AxisZCoordId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisMCoordAId()
        {
            return PMID.AxisMCoordAId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisACoordId()
        {
            return PMID.AxisACoordId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisMCoordBId()
        {
            return PMID.AxisMCoordBId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisBCoordId()
        {
            return PMID.AxisBCoordId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisMCoordCId()
        {
            return PMID.AxisMCoordCId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisCCoordId()
        {
            return PMID.AxisCCoordId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisMCoordUId()
        {
            return PMID.AxisMCoordUId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisUCoordId()
        {
            return PMID.AxisUCoordId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisMCoordVId()
        {
            return PMID.AxisMCoordVId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisVCoordId()
        {
            return PMID.AxisVCoordId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisMCoordWId()
        {
            return PMID.AxisMCoordWId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisWCoordId()
        {
            return PMID.AxisWCoordId;
        }

        #endregion

        #region Busi

        /// <summary>
        /// Zero-button identifiers for each axis, X through W. Like every forwarder here, each
        /// returns a fixed member and takes no input, so repeated calls always give the same
        /// identifier.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnZeroXId()
        {
            return PMID.BtnZeroXId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnZeroYId()
        {
            return PMID.BtnZeroYId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnZeroZId()
        {
            return PMID.BtnZeroZId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnZeroAId()
        {
            return PMID.BtnZeroAId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnZeroBId()
        {
            return PMID.BtnZeroBId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnZeroCId()
        {
            return PMID.BtnZeroCId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnZeroUId()
        {
            return PMID.BtnZeroUId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnZeroVId()
        {
            return PMID.BtnZeroVId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnZeroWId()
        {
            return PMID.BtnZeroWId;
        }

        #endregion

        #region Busi

        /// <summary>
        /// Home-button identifiers for each axis, X through W. They are separate PMID members from
        /// the soft-limit ones the click handlers above convert to CompositeID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHomeXId()
        {
            return PMID.BtnHomeXId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHomeYId()
        {
            return PMID.BtnHomeYId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHomeZId()
        {
            return PMID.BtnHomeZId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHomeAId()
        {
            return PMID.BtnHomeAId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHomeBId()
        {
            return PMID.BtnHomeBId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHomeCId()
        {
            return PMID.BtnHomeCId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHomeUId()
        {
            return PMID.BtnHomeUId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHomeVId()
        {
            return PMID.BtnHomeVId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHomeWId()
        {
            return PMID.BtnHomeWId;
        }

        #endregion

        #region Busi

        /// <summary>
        /// Forced-reference button identifiers list A, B and C before X, Y and Z, unlike the other
        /// groups. Since each method names its own member, the listing order does not change which
        /// member a given method returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnRefForcedA()
        {
            return PMID.BtnRefForcedA;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnRefForcedB()
        {
            return PMID.BtnRefForcedB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnRefForcedC()
        {
            return PMID.BtnRefForcedC;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnRefForcedX()
        {
            return PMID.BtnRefForcedX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnRefForcedY()
        {
            return PMID.BtnRefForcedY;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnRefForcedZ()
        {
            return PMID.BtnRefForcedZ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnRefForcedU()
        {
            return PMID.BtnRefForcedU;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnRefForcedV()
        {
            return PMID.BtnRefForcedV;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnRefForcedW()
        {
            return PMID.BtnRefForcedW;
        }

        #endregion

        #region Busi

        /// <summary>
        /// Homing-state LED identifiers, one per axis in X through W order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedHomingXStateId()
        {
            return PMID.LedHomingXStateId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedHomingYStateId()
        {
            return PMID.LedHomingYStateId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedHomingZStateId()
        {
            return PMID.LedHomingZStateId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedHomingAStateId()
        {
            return PMID.LedHomingAStateId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedHomingBStateId()
        {
            return PMID.LedHomingBStateId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedHomingCStateId()
        {
            return PMID.LedHomingCStateId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedHomingUStateId()
        {
            return PMID.LedHomingUStateId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedHomingVStateId()
        {
            return PMID.LedHomingVStateId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedHomingWStateId()
        {
            return PMID.LedHomingWStateId;
        }

        #endregion

        #region Busi

        /// <summary>
        /// Forced-reference LED identifiers return to the X, Y, Z, A, B, C, U, V, W order. The
        /// matching button group above starts with A.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedRefForcedX()
        {
            return PMID.LedRefForcedX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedRefForcedY()
        {
            return PMID.LedRefForcedY;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedRefForcedZ()
        {
            return PMID.LedRefForcedZ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedRefForcedA()
        {
            return PMID.LedRefForcedA;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedRefForcedB()
        {
            return PMID.LedRefForcedB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedRefForcedC()
        {
            return PMID.LedRefForcedC;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedRefForcedU()
        {
            return PMID.LedRefForcedU;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedRefForcedV()
        {
            return PMID.LedRefForcedV;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidLedRefForcedW()
        {
            return PMID.LedRefForcedW;
        }

        #endregion

        #region Busi

        /// <summary>
        /// Identifiers that are not tied to one axis and cover general buttons and correction or
        /// rotation controls. Each still comes back typed as object, like the per-axis groups.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHomingAndZeroId()
        {
            return PMID.BtnHomingAndZeroId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHomingId()
        {
            return PMID.BtnHomingId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnMCoordId()
        {
            return PMID.BtnMCoordId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnSoftLimitsId()
        {
            return PMID.BtnSoftLimitsId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidPlasmaThcZCorrection()
        {
            return PMID.PlasmaThcZCorrection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidOxyCorrection()
        {
            return PMID.OxyCorrection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidAxisXandYRotationId()
        {
            return PMID.AxisXandYRotationId;
        }

        #endregion

        /// <summary>
        /// LicenseManager.UsageMode reports Designtime while the code runs inside a visual designer
        /// and Runtime otherwise. A caller can use this to tell the two cases apart before touching
        /// live application state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static LicenseUsageMode GetUsageMode()
        {
            return LicenseManager.UsageMode;
        }

        #region Busi

        /// <summary>
        /// Half-button identifiers, one per axis, X through W.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHalfXId()
        {
            return PMID.BtnHalfXId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHalfYId()
        {
            return PMID.BtnHalfYId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHalfZId()
        {
            return PMID.BtnHalfZId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHalfAId()
        {
            return PMID.BtnHalfAId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHalfBId()
        {
            return PMID.BtnHalfBId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHalfCId()
        {
            return PMID.BtnHalfCId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHalfUId()
        {
            return PMID.BtnHalfUId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHalfVId()
        {
            return PMID.BtnHalfVId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnHalfWId()
        {
            return PMID.BtnHalfWId;
        }

        /// <summary>
        /// A single safe-Z identifier with no per-axis variants.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnSafeZId()
        {
            return PMID.BtnSafeZId;
        }

        /// <summary>
        /// One identifier for zeroing all axes at once, alongside the per-axis zero buttons above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PmidBtnZeroAllAxes()
        {
            return PMID.BtnZeroAllAxes;
        }

        #endregion

        #region Busi

        /// <summary>
        /// Gets the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentApplication()
        {
            // Application.Current is null when no WPF Application object exists in the current
            // application domain, for example inside a designer or a test host. A caller therefore
            // has to check the result before handing it to GetMainWindow.
            return Application.Current;
        }

        /// <summary>
        /// Gets the main window of the given application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMainWindow(object application)
        {
            // The argument must be an Application: any other type throws InvalidCastException, and
            // null passes the cast but throws NullReferenceException on the MainWindow access.
            // MainWindow can itself be null until a window has been created, and the object-typed
            // result can be passed straight to SetOwner as its owner argument.
            return ((Application)application).MainWindow;
        }

        /// <summary>
        /// Sets the owner of the given window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOwner(object window, object owner)
        {
            ((Window)window).Owner = (Window)owner;
        }

        #endregion
    }
}
