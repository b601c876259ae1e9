/*
 * Keeps WPF application resources in step with this view model's colour properties.
 * InitColorSchemes fills the shared colorSchemes table, which maps the name of a colour that can
 * change to the resource keys that must follow it, and OnColorChanged reads that table.
 * InitCommands binds four MvvmLight commands to this instance's window, save and load handlers. On
 * a colour change, OnColorChanged reads the matching Color property by reflection through
 * GetColorByName and writes it, and brushes made from it, into Application.Current.Resources.
 * InitColorSchemes has to run before the first OnColorChanged call, and each name involved has to
 * be both a resource key and a public Color property.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using AllColorSchemesDic = System.Collections.Generic.Dictionary<string, string[]>;

namespace Ui.ViewModels
{
    /// <summary>
    /// Main goal is to make manipulation with colors easier.
    /// </summary>
    public partial class ColorSetupViewModel : ViewModelBase
    {
        #region [Constructor, Init]

        /// <summary>
        /// Builds the propagation table used by OnColorChanged. Each key is the name of a source
        /// colour, and its array lists the resource keys that receive a SolidColorBrush of that
        /// colour when it changes. Every name comes from an AppColorsName member through ToString,
        /// so the string has to match both the resource key and the property name read by
        /// GetColorByName. Example: a change to Signed_Curve leaves Signed_Curve itself holding a
        /// Color and writes brushes to Signed_Mark, Signed_Dat_Item, Signed_Dat_Item_Text and
        /// Signed_Dat_Item_Name_Text.
        /// </summary>
        void InitColorSchemes()
        {
            // The null test makes this lazy and idempotent, so a second call keeps the table
            // already built instead of rebuilding it. The collection initializer calls Add for
            // every pair, so a key listed twice throws ArgumentException. The dictionary is
            // assigned only after every Add finishes, so such a throw leaves colorSchemes null.
            // Lookups use the default ordinal, case-sensitive string comparer. A name can follow
            // several sources: AppBackgroundColor is a dependent of BackgroundColor and also has
            // its own entry, so either change rewrites it, and the later change wins.
            if (null == colorSchemes)
                colorSchemes = new AllColorSchemesDic()
                    {
                      { AppColorsName.Signed_Curve.ToString(), new[] { AppColorsName.Signed_Mark.ToString(), 
                            AppColorsName.Signed_Dat_Item.ToString(), 
                            AppColorsName.Signed_Dat_Item_Text.ToString(),
                            AppColorsName.Signed_Dat_Item_Name_Text.ToString()}},
                      { AppColorsName.DefaultCurveColor.ToString(), new[] { AppColorsName.Mark.ToString(), 
                            AppColorsName.DefaultCurveColor.ToString(), 
                            AppColorsName.CurveLineNameBackground.ToString(), 
                            AppColorsName.BorderBrushCurveSelected.ToString(), 
                            AppColorsName.OxyPlot_Background.ToString(), 
                            AppColorsName.OxyPlot_MajorGrid.ToString(), 
                            AppColorsName.OxyPlot_MinorGrid.ToString(), 
                            AppColorsName.DataFileEvenTableBrush.ToString(), 
                            AppColorsName.DataFileOddTableBrush.ToString(), 
                            AppColorsName.DataFileItemBrush.ToString(), 
                            AppColorsName.DataFileHeaderForegroundTableBrush.ToString(), 
                            AppColorsName.StatusWaiting.ToString(), 
                            AppColorsName.StatusProcessing.ToString(), 
                            AppColorsName.StatusCompleted.ToString(), 
                            AppColorsName.StatusCanceled.ToString()}},
                      { AppColorsName.Remark_Text_Background.ToString(), new[] 
                            { 
                                AppColorsName.Remark_Text_Background.ToString(), 
                                AppColorsName.ErrorMSGBackground.ToString(), 
                                AppColorsName.LegendARGBbackground.ToString(), 
                                AppColorsName.LegendARGBTextbackground.ToString(), 
                                AppColorsName.Curve_OG_MainWindow_BG.ToString(), 
                                AppColorsName.Curve_OG_ChartWindow_BG.ToString(), 
                                AppColorsName.Curve_Table_BG.ToString()
                            }},
                      { AppColorsName.Scatter_Color.ToString(), new[] { AppColorsName.Scatter_Color.ToString() } },
                      { AppColorsName.Zero_Position_Line_Color.ToString(), new[] { AppColorsName.Zero_Position_Line_Color.ToString() } },
                      { AppColorsName.ZoomRectangleColor.ToString(), new[] { AppColorsName.ZoomRectangleColor.ToString() } },
                      { AppColorsName.Neand_Selected_Color.ToString(), new[] { AppColorsName.Neand_Selected_Color.ToString() } },
                      { AppColorsName.Thumbnail_Border_Color.ToString(), new[] { AppColorsName.Thumbnail_Border_Color.ToString() } },
                      { AppColorsName.Thumbnail_Foreground_Color.ToString(), new[] { AppColorsName.Thumbnail_Foreground_Color.ToString() } },
                      { AppColorsName.Manip_Border_Color.ToString(), new[] { AppColorsName.Manip_Border_Color.ToString() } },
                      { AppColorsName.Manip_Background_Color.ToString(), new[] { AppColorsName.Manip_Background_Color.ToString() } },
                      { AppColorsName.Manip_Mark_Color.ToString(), new[] { AppColorsName.Manip_Mark_Color.ToString() } },
                      { AppColorsName.Manip_Mouse_Over.ToString(), new[] { AppColorsName.Manip_Mouse_Over.ToString() } },
                      { AppColorsName.BackgroundColor.ToString(), new[] { AppColorsName.BackgroundColor.ToString(), 
                            AppColorsName.CurveLineBackground.ToString(),
                            AppColorsName.CurveListTableBackground.ToString(),
                            AppColorsName.AppBackgroundColor.ToString()}},
                      { AppColorsName.ReplaceMColor.ToString(), new[] { AppColorsName.ReplaceMColor.ToString() } },
                      { AppColorsName.TrackerColor.ToString(), new[] { AppColorsName.TrackerColor.ToString() } },
                      { AppColorsName.StickyTrackerColor.ToString(), new[] { AppColorsName.StickyTrackerColor.ToString() } },
                      { AppColorsName.TrackerBackgroundColor.ToString(), new[] { AppColorsName.TrackerBackgroundColor.ToString() } },
                      { AppColorsName.TrackerFontColor.ToString(), new[] { AppColorsName.TrackerFontColor.ToString() } },
                      { AppColorsName.CrossLineColor.ToString(), new[] { AppColorsName.CrossLineColor.ToString() } },
                      { AppColorsName.LockCrossLineColor.ToString(), new[] { AppColorsName.LockCrossLineColor.ToString() } },
                      { AppColorsName.LockPointColor.ToString(), new[] { AppColorsName.LockPointColor.ToString() } },
                      { AppColorsName.ReplaceMRectColor.ToString(), new[] { AppColorsName.ReplaceMRectColor.ToString() } },
                      { AppColorsName.XGridColor.ToString(), new[] { AppColorsName.XGridColor.ToString() } },
                      { AppColorsName.YGridColor.ToString(), new[] { AppColorsName.YGridColor.ToString() } },
                      { AppColorsName.XAXisColor.ToString(), new[] { AppColorsName.XAXisColor.ToString() } },
                      { AppColorsName.YAXisColor.ToString(), new[] { AppColorsName.YAXisColor.ToString() } },
                      { AppColorsName.ClearIconFill.ToString(), new[] { AppColorsName.ClearIconFill.ToString() } },
                      { AppColorsName.LegendRectBorderColor.ToString(), new[] { AppColorsName.LegendRectBorderColor.ToString() } },
                      { AppColorsName.LegendArrowColor.ToString(), new[] { AppColorsName.LegendArrowColor.ToString() } },
                      { AppColorsName.LegendBackgroundColor.ToString(), new[] { AppColorsName.LegendBackgroundColor.ToString() } },
                      { AppColorsName.LegendTextColor.ToString() , new[] { AppColorsName.LegendTextColor.ToString() } },
                      { AppColorsName.NorlizedKColor.ToString(), new[] { AppColorsName.NorlizedKColor.ToString() } },
                      { AppColorsName.ZoomInColor.ToString(), new[] { AppColorsName.ZoomInColor.ToString() } },
                      { AppColorsName.GeneratorNameFont.ToString(), new[] { AppColorsName.GeneratorNameFont.ToString(), 
                            AppColorsName.LocationNameFont.ToString(), AppColorsName.DataStoreIDFont.ToString(), 
                            AppColorsName.ProcessStatusMessageFont.ToString(), AppColorsName.StartStopFont.ToString(), 
                            AppColorsName.TestTypeFont.ToString(), AppColorsName.SonderUnitNameFont.ToString(), 
                            AppColorsName.CTPointFont.ToString(), AppColorsName.ShowModeFont.ToString(), 
                            AppColorsName.EU1FunctionFont.ToString(), AppColorsName.EU2FunctionFont.ToString(), 
                            AppColorsName.EU3FunctionFont.ToString(), AppColorsName.VELUnitFont.ToString(), 
                            AppColorsName.TimeBaseFont.ToString(), AppColorsName.DisplayUnitFont.ToString(), 
                            AppColorsName.LowPassFilterFont.ToString(), AppColorsName.CompensationFlagFont.ToString(), 
                            AppColorsName.MethodFont.ToString(), AppColorsName.MultipleTestGuidFont.ToString(), 
                            AppColorsName.HotKeyTextFont.ToString(), AppColorsName.MonitorColorFont.ToString(), 
                            AppColorsName.StabilizationPointFont.ToString(), AppColorsName.BrandNameFont.ToString(), 
                            AppColorsName.CTPointXFont.ToString(), AppColorsName.CTPointMPSFont.ToString(), 
                            AppColorsName.CTPointYFont.ToString(), AppColorsName.CTPointMpaFont.ToString(), 
                            AppColorsName.CTPointMmFont.ToString(), AppColorsName.CTPointObjectFont.ToString(), 
                            AppColorsName.CTPointMSFont.ToString(), AppColorsName.NameFont.ToString(), 
                            AppColorsName.SmallDisplayFont.ToString(), AppColorsName.CursorNameFont.ToString(), 
                            AppColorsName.CursorValueFont.ToString(), AppColorsName.ZoomItemFont.ToString(), 
                            AppColorsName.HeaderFont.ToString(), AppColorsName.ArrowLineColor.ToString(), 
                            AppColorsName.LegendArrowFont.ToString(), AppColorsName.OperationDescriptionFont.ToString(), 
                            AppColorsName.DataSeriesSelectionorFilterFont.ToString(), AppColorsName.AddMemoFont.ToString(), 
                            AppColorsName.DeleteMemoFont.ToString(), AppColorsName.ModifyMemoFont.ToString(), 
                            AppColorsName.DigitsFont.ToString(), AppColorsName.MemoFont.ToString(), 
                            AppColorsName.KeyDescriptionFont.ToString(), AppColorsName.KeyDescriptionFont2.ToString(), 
                            AppColorsName.OperationDescriptionFont.ToString(),AppColorsName.InputTestPreconditionFont.ToString(),
                            AppColorsName.VelUnitFont.ToString(),AppColorsName.TestListFont.ToString(),
                            AppColorsName.TestDetailFont.ToString(),AppColorsName.InputTestLevel.ToString(),
                            AppColorsName.InspectionPreconditionFont.ToString(),AppColorsName.InspectionItemFont.ToString(),
                            AppColorsName.InspectionValueFont.ToString(),AppColorsName.TestLevelFont.ToString()}},
                      { AppColorsName.LightColor.ToString(), new[] { AppColorsName.LightColor.ToString() } },
                      { AppColorsName.HotKeyColor.ToString(), new[] { AppColorsName.HotKeyColor.ToString() } },
                      { AppColorsName.StabilizationPoint_BG.ToString(), new[] { AppColorsName.StabilizationPoint_BG.ToString() } },
                      { AppColorsName.CTPointFontHigh.ToString(), new[] { AppColorsName.CTPointFontHigh.ToString() } },
                      { AppColorsName.CTPointXMpaFontHigh.ToString(), new[] { AppColorsName.CTPointXMpaFontHigh.ToString() } },
                      { AppColorsName.CTPointMpsFontHigh.ToString(), new[] { AppColorsName.CTPointMpsFontHigh.ToString() } },
                      { AppColorsName.CTPointYMpaFontHigh.ToString(), new[] { AppColorsName.CTPointYMpaFontHigh.ToString() } },
                      { AppColorsName.CTPointMMFontHigh.ToString(), new[] { AppColorsName.CTPointMMFontHigh.ToString() } },
                      { AppColorsName.CTPointObjFontHigh.ToString(), new[] { AppColorsName.CTPointObjFontHigh.ToString() } },
                      { AppColorsName.CTPointMSFontHigh.ToString(), new[] { AppColorsName.CTPointMSFontHigh.ToString() } },
                      { AppColorsName.IQTestStatusFont.ToString(), new[] { AppColorsName.IQTestStatusFont.ToString() } },
                      { AppColorsName.StabilizingMsgFont.ToString(), new[] { AppColorsName.StabilizingMsgFont.ToString() } },
                      { AppColorsName.RemarkTitleFont.ToString(), new[] { AppColorsName.RemarkTitleFont.ToString() } },
                      { AppColorsName.RemarkTipsFont.ToString(), new[] { AppColorsName.RemarkTipsFont.ToString() } },
                      { AppColorsName.RemarkPromInputTextBoxBorder.ToString(), new[] { AppColorsName.RemarkPromInputTextBoxBorder.ToString() } },
                      { AppColorsName.PromptRemarkTextBoxBorder.ToString(), new[] { AppColorsName.PromptRemarkTextBoxBorder.ToString() } },
                      { AppColorsName.RemarkPromInputTextBox.ToString(), new[] { AppColorsName.RemarkPromInputTextBox.ToString() } },
                      { AppColorsName.RemarkPromInputFont.ToString(), new[] { AppColorsName.RemarkPromInputFont.ToString() } },
                      { AppColorsName.PromptRemarkTextBoxFont.ToString(), new[] { AppColorsName.PromptRemarkTextBoxFont.ToString() } },
                      { AppColorsName.RemarkCateogory.ToString(), new[] { AppColorsName.RemarkCateogory.ToString() } },
                      { AppColorsName.RemarkComboBox.ToString(), new[] { AppColorsName.RemarkComboBox.ToString() } },
                      { AppColorsName.RemarkComboFont.ToString(), new[] { AppColorsName.RemarkComboFont.ToString() } },
                      { AppColorsName.InputTemperatureTb.ToString(), new[] { AppColorsName.InputTemperatureTb.ToString() } },
                      { AppColorsName.WaitTime.ToString(), new[] { AppColorsName.WaitTime.ToString() } },
                      { AppColorsName.WaitTimeFont.ToString(), new[] { AppColorsName.WaitTimeFont.ToString() } },
                      { AppColorsName.TemperatureFont.ToString(), new[] { AppColorsName.TemperatureFont.ToString() } },
                      { AppColorsName.InputTestLevelFont.ToString(), new[] { AppColorsName.InputTestLevelFont.ToString() } },
                      { AppColorsName.InputTemperature.ToString(), new[] { AppColorsName.InputTemperature.ToString() } },
                      { AppColorsName.BorderColors.ToString(), new[] { AppColorsName.BorderColors.ToString() } },
                      { AppColorsName.CTPointValueColor.ToString(), new[] { AppColorsName.CTPointValueColor.ToString() } },
                      { AppColorsName.CTPointValueFont.ToString(), new[] { AppColorsName.CTPointValueFont.ToString() } },
                      { AppColorsName.CTPointAlpha.ToString(), new[] { AppColorsName.CTPointAlpha.ToString() } },
                      { AppColorsName.LotNoLotFont.ToString(), new[] { AppColorsName.LotNoLotFont.ToString() } },
                      { AppColorsName.ConfigurationCheckStates.ToString(), new[] { AppColorsName.ConfigurationCheckStates.ToString() } },
                      { AppColorsName.ConfigurationCheckNoteFont.ToString(), new[] { AppColorsName.ConfigurationCheckNoteFont.ToString() } },
                      { AppColorsName.AppBackgroundColor.ToString(), new[] { AppColorsName.AppBackgroundColor.ToString() } },
                      { AppColorsName.PromptMessageColor.ToString(), new[] { AppColorsName.PromptMessageColor.ToString() } },
                      { AppColorsName.WaitTemeptureSetting.ToString(), new[] { AppColorsName.WaitTemeptureSetting.ToString() } },
                      { AppColorsName.SpringSetting.ToString(), new[] { AppColorsName.SpringSetting.ToString() } },
                      { AppColorsName.Curve1Color.ToString(), new[] { AppColorsName.Curve1Color.ToString() } },
                      { AppColorsName.Curve2Color.ToString(), new[] { AppColorsName.Curve2Color.ToString() } },
                      { AppColorsName.Curve3Color.ToString(), new[] { AppColorsName.Curve3Color.ToString() } },
                      { AppColorsName.Curve4Color.ToString(), new[] { AppColorsName.Curve4Color.ToString() } },
                      { AppColorsName.Curve5Color.ToString(), new[] { AppColorsName.Curve5Color.ToString() } },
                      { AppColorsName.Curve6Color.ToString(), new[] { AppColorsName.Curve6Color.ToString() } },
                      { AppColorsName.Curve7Color.ToString(), new[] { AppColorsName.Curve7Color.ToString() } },
                      { AppColorsName.Curve8Color.ToString(), new[] { AppColorsName.Curve8Color.ToString() } },
                      { AppColorsName.Curve9Color.ToString(), new[] { AppColorsName.Curve9Color.ToString() } },
                      { AppColorsName.Curve10Color.ToString(), new[] { AppColorsName.Curve10Color.ToString() } },
                      { AppColorsName.Curve11Color.ToString(), new[] { AppColorsName.Curve11Color.ToString() } },
                      { AppColorsName.Curve12Color.ToString(), new[] { AppColorsName.Curve12Color.ToString() } },
                      { AppColorsName.Curve13Color.ToString(), new[] { AppColorsName.Curve13Color.ToString() } },
                      { AppColorsName.Curve14Color.ToString(), new[] { AppColorsName.Curve14Color.ToString() } },
                      { AppColorsName.Curve15Color.ToString(), new[] { AppColorsName.Curve15Color.ToString() } },
                      { AppColorsName.Curve16Color.ToString(), new[] { AppColorsName.Curve16Color.ToString() } },
                      { AppColorsName.Curve17Color.ToString(), new[] { AppColorsName.Curve17Color.ToString() } },
                      { AppColorsName.Curve18Color.ToString(), new[] { AppColorsName.Curve18Color.ToString() } },
                      { AppColorsName.Curve19Color.ToString(), new[] { AppColorsName.Curve19Color.ToString() } },
                      { AppColorsName.Curve20Color.ToString(), new[] { AppColorsName.Curve20Color.ToString() } },
                      { AppColorsName.ChartPanelBackgroundColor.ToString(), new[] { AppColorsName.ChartPanelBackgroundColor.ToString() } },
                      { AppColorsName.ToggleButtonMouseOver.ToString(), new[] { AppColorsName.ToggleButtonMouseOver.ToString() } },
                      { AppColorsName.ToggleButtonIsChecked.ToString(), new[] { AppColorsName.ToggleButtonIsChecked.ToString() } },
                      { AppColorsName.ComboboxTextColor1.ToString(), new[] { AppColorsName.ComboboxTextColor1.ToString() } },
                      { AppColorsName.ConditionControlBackgroundColor.ToString(), new[] { AppColorsName.ConditionControlBackgroundColor.ToString() } },
                      { AppColorsName.TabHeaderBackground.ToString(), new[] { AppColorsName.TabHeaderBackground.ToString() } },
                      { AppColorsName.TabHeaderSelected.ToString(), new[] { AppColorsName.TabHeaderSelected.ToString() } },
                      { AppColorsName.TabControlHeaderTextColor.ToString(), new[] { AppColorsName.TabControlHeaderTextColor.ToString() } },
                      { AppColorsName.SyncSettingCursorColor1.ToString(), new[] { AppColorsName.SyncSettingCursorColor1.ToString() } },
                      { AppColorsName.SyncSettingCursorColor2.ToString(), new[] { AppColorsName.SyncSettingCursorColor2.ToString() } },
                      { AppColorsName.SyncSettingCursorLowPassColor.ToString(), new[] { AppColorsName.SyncSettingCursorLowPassColor.ToString() } },
                      { AppColorsName.LableForeground.ToString(), new[] { AppColorsName.LableForeground.ToString() } },
                      { AppColorsName.CurveGroupSplitterBrush.ToString(), new[] { AppColorsName.CurveGroupSplitterBrush.ToString() } },
                      { AppColorsName.CurveGroupTextBoxBorderBrush.ToString(), new[] { AppColorsName.CurveGroupTextBoxBorderBrush.ToString() } },
                      { AppColorsName.CurveGroupHoverBackgroundBrush.ToString(), new[] { AppColorsName.CurveGroupHoverBackgroundBrush.ToString() } },
                      { AppColorsName.CurveGroupSelectedColorBrush.ToString(), new[] { AppColorsName.CurveGroupSelectedColorBrush.ToString() } },
                      { AppColorsName.CurveGroupAddPanelBrush.ToString(), new[] { AppColorsName.CurveGroupAddPanelBrush.ToString() } },
                      { AppColorsName.StatisticsTableHeadingForegroundBrush.ToString(), new[] { AppColorsName.StatisticsTableHeadingForegroundBrush.ToString() } },
                      { AppColorsName.StatisticsTableBorderBrush.ToString(), new[] { AppColorsName.StatisticsTableBorderBrush.ToString() } },
                      { AppColorsName.StatisticsTableForegroundBrush.ToString(), new[] { AppColorsName.StatisticsTableForegroundBrush.ToString() } },
                      { AppColorsName.StatisticsTableEvenBrush.ToString(), new[] { AppColorsName.StatisticsTableEvenBrush.ToString() } },
                      { AppColorsName.StatisticsTableOddBrush.ToString(), new[] { AppColorsName.StatisticsTableOddBrush.ToString() } },
                      { AppColorsName.StatisticsTableItemBrush.ToString(), new[] { AppColorsName.StatisticsTableItemBrush.ToString() } },
                      { AppColorsName.StatisticsTableHeadingBackgroundBrush.ToString(), new[] { AppColorsName.StatisticsTableHeadingBackgroundBrush.ToString() } },
                      { AppColorsName.StatisticsTableHeadingHoverBrush.ToString(), new[] { AppColorsName.StatisticsTableHeadingHoverBrush.ToString() } },
                      { AppColorsName.StatisticsTableHeadingBorderBrush.ToString(), new[] { AppColorsName.StatisticsTableHeadingBorderBrush.ToString() } },
                      { AppColorsName.StatisticsTableHeadingSeperatorBrush.ToString(), new[] { AppColorsName.StatisticsTableHeadingSeperatorBrush.ToString() } },
                      { AppColorsName.DataFilePreviewTableHeaderForegroundBrush.ToString(), new[] { AppColorsName.DataFilePreviewTableHeaderForegroundBrush.ToString() } },
                      { AppColorsName.DataFilePreviewTableBorderSeperatorBrush.ToString(), new[] { AppColorsName.DataFilePreviewTableBorderSeperatorBrush.ToString() } },
                      { AppColorsName.DataFilePreviewTableBorderBrush.ToString(), new[] { AppColorsName.DataFilePreviewTableBorderBrush.ToString() } },
                      { AppColorsName.DataFilePreviewTableForegroundBrush.ToString(), new[] { AppColorsName.DataFilePreviewTableForegroundBrush.ToString() } },
                      { AppColorsName.DataFilePreviewTableEvenBrush.ToString(), new[] { AppColorsName.DataFilePreviewTableEvenBrush.ToString() } },
                      { AppColorsName.DataFilePreviewTableOddBrush.ToString(), new[] { AppColorsName.DataFilePreviewTableOddBrush.ToString() } },
                      { AppColorsName.DataFilePreviewTableItemBrush.ToString(), new[] { AppColorsName.DataFilePreviewTableItemBrush.ToString() } },
                      { AppColorsName.DataFilePreviewTableHeadingBackgroundBrush.ToString(), new[] { AppColorsName.DataFilePreviewTableHeadingBackgroundBrush.ToString() } },
                      { AppColorsName.DataFilePreviewTableHeadingHoverBrush.ToString(), new[] { AppColorsName.DataFilePreviewTableHeadingHoverBrush.ToString() } },
                      { AppColorsName.DataFilePreviewTableHeadingBorderBrush.ToString(), new[] { AppColorsName.DataFilePreviewTableHeadingBorderBrush.ToString() } },
                      { AppColorsName.RecipeipeToggleButtonIsChecked.ToString(), new[] { AppColorsName.RecipeipeToggleButtonIsChecked.ToString() } },
                      { AppColorsName.InspectionTimeFont.ToString(), new[] { AppColorsName.InspectionTimeFont.ToString() } },
                      { AppColorsName.RenbetecLogo.ToString(), new[] { AppColorsName.RenbetecLogo.ToString() } },
                      { AppColorsName.RecipeEditLabelBackground.ToString(), new[] { AppColorsName.RecipeEditLabelBackground.ToString() } },
                      { AppColorsName.RecipeEditVerticalSplitterBackground.ToString(), new[] { AppColorsName.RecipeEditVerticalSplitterBackground.ToString() } },
                      { AppColorsName.RecipeEditHorizontalSplitterBackground.ToString(), new[] { AppColorsName.RecipeEditHorizontalSplitterBackground.ToString() } },
                      { AppColorsName.RecipeEditUnitTextColor.ToString(), new[] { AppColorsName.RecipeEditUnitTextColor.ToString() } },
                      { AppColorsName.RecipeEditLisTypeAreaBackground.ToString(), new[] { AppColorsName.RecipeEditLisTypeAreaBackground.ToString() } },
                      { AppColorsName.RecipeEditListBorderBrush.ToString(), new[] { AppColorsName.RecipeEditListBorderBrush.ToString() } },
                      { AppColorsName.RecipeEditListOddBrush.ToString(), new[] { AppColorsName.RecipeEditListOddBrush.ToString() } },
                      { AppColorsName.RecipeEditListEvenBrush.ToString(), new[] { AppColorsName.RecipeEditListEvenBrush.ToString() } },
                      { AppColorsName.RecipeEditListDragDropBackground.ToString(), new[] { AppColorsName.RecipeEditListDragDropBackground.ToString() } },
                      { AppColorsName.UnitPicker_Header_String_Forecolor.ToString(), new[] { AppColorsName.UnitPicker_Header_String_Forecolor.ToString() }},
      { AppColorsName.UnitPicker_Content_String_Forecolor.ToString(), new[] { AppColorsName.UnitPicker_Content_String_Forecolor.ToString() }},
      { AppColorsName.UnitPicker_Header_ColumnHeaderBorderBrush.ToString(), new[] { AppColorsName.UnitPicker_Header_ColumnHeaderBorderBrush.ToString() }},
      { AppColorsName.UnitPicker_Header_ColumnHeaderBrush.ToString(), new[] { AppColorsName.UnitPicker_Header_ColumnHeaderBrush.ToString() }},
      { AppColorsName.UnitPicker_Header_BackGroundColor.ToString(), new[] { AppColorsName.UnitPicker_Header_BackGroundColor.ToString() }},
      { AppColorsName.UnitPicker_Content_BackGroundColor.ToString(), new[] { AppColorsName.UnitPicker_Content_BackGroundColor.ToString() }},
      { AppColorsName.UnitDisplayForecolor.ToString(), new[] { AppColorsName.UnitDisplayForecolor.ToString() }},
      { AppColorsName.UnitDisplayBackgroundBrush.ToString(), new[] { AppColorsName.UnitDisplayBackgroundBrush.ToString() }},
      { AppColorsName.UnitDispalyBorderBrush.ToString(), new[] { AppColorsName.UnitDispalyBorderBrush.ToString() }},
      { AppColorsName.JudegResualtPanleBackground.ToString(), new[] { AppColorsName.JudegResualtPanleBackground.ToString() }},
      { AppColorsName.JudegeResualtTextColor.ToString(), new[] { AppColorsName.JudegeResualtTextColor.ToString() }},{
                          AppColorsName.JudgeParamForeground.ToString(), new []{ AppColorsName.JudgeParamForeground.ToString()}},
                      { AppColorsName.PLTBorderBrush.ToString() , new[] { AppColorsName.PLTBorderBrush.ToString()}},
                      { AppColorsName.PLTFunctionLabelForeground.ToString(), new []{AppColorsName.PLTFunctionLabelForeground.ToString() }},
                      { AppColorsName.PLTBackgroundBrush.ToString(),new[]{AppColorsName.PLTBackgroundBrush.ToString()} },
                     { AppColorsName.PLTTextColor.ToString(),new[]{AppColorsName.PLTTextColor.ToString()} },
                     { AppColorsName.ControlButtonBackgroundBrush.ToString(),new[]{AppColorsName.ControlButtonBackgroundBrush.ToString()} },
                     { AppColorsName.IconButtonBackgroundBrush.ToString(),new[]{AppColorsName.IconButtonBackgroundBrush.ToString()} },
                     { AppColorsName.BackgroundColorBrush.ToString(),new[]{AppColorsName.BackgroundColorBrush.ToString()} },
                     { AppColorsName.GoBackForegroundBrush.ToString(),new[]{AppColorsName.GoBackForegroundBrush.ToString()} },
                     { AppColorsName.JudgeParameterValues.ToString(),new[]{AppColorsName.JudgeParameterValues.ToString()} },
                     { AppColorsName.GraphBackgroundBrush.ToString(),new[]{AppColorsName.GraphBackgroundBrush.ToString()} },
                     { AppColorsName.StatutoryJudgeSettingBackgroundBrush.ToString(),new[]{AppColorsName.StatutoryJudgeSettingBackgroundBrush.ToString()} },
                     { AppColorsName.JudgeInfoForegroundBrush.ToString(),new[]{AppColorsName.JudgeInfoForegroundBrush.ToString()}},
                     { AppColorsName.StatutoryStandardJudgeInfoControlBackground.ToString(),new[]{AppColorsName.StatutoryStandardJudgeInfoControlBackground.ToString()} },
                     { AppColorsName.AnalysisValueColor.ToString(),new []{AppColorsName.AnalysisValueColor.ToString()}},
                     { AppColorsName.ParameterControlOddBackgroundBrush.ToString(), new []{AppColorsName.ParameterControlOddBackgroundBrush.ToString()}},
                     { AppColorsName.ParameterControlEvenBackgroundBrush.ToString(), new []{AppColorsName.ParameterControlEvenBackgroundBrush.ToString()}},
                     { AppColorsName.ParameterControlDataTemplateSeparatorBrush.ToString(), new []{AppColorsName.ParameterControlDataTemplateSeparatorBrush.ToString()}},
                     { AppColorsName.ParameterControlEditableUnitBorderBrush.ToString(), new []{AppColorsName.ParameterControlEditableUnitBorderBrush.ToString()}},
                     { AppColorsName.ParameterControlEditableUnitBackgroundBrush.ToString(), new []{AppColorsName.ParameterControlEditableUnitBackgroundBrush.ToString()}},
                     { AppColorsName.ParameterControlParameterItemBorderBrush.ToString(), new []{AppColorsName.ParameterControlParameterItemBorderBrush.ToString()}},
                     { AppColorsName.AverageTimePlotControlAxisTitleFontSize.ToString(), new []{AppColorsName.AverageTimePlotControlAxisTitleFontSize.ToString()}},
                     { AppColorsName.AverageTimePlotControlEpsilonStroke.ToString(), new []{AppColorsName.AverageTimePlotControlEpsilonStroke.ToString()}},
                     { AppColorsName.AverageTimePlotControlMarkerSize.ToString(), new []{AppColorsName.AverageTimePlotControlMarkerSize.ToString()}},
                     { AppColorsName.AverageTimePlotControlNegativeMaximum.ToString(), new []{AppColorsName.AverageTimePlotControlNegativeMaximum.ToString()}},
                     { AppColorsName.AverageTimePlotControlPositiveMaximum.ToString(), new []{AppColorsName.AverageTimePlotControlPositiveMaximum.ToString()}},
                     { AppColorsName.EdgeTimePlotControlAxisTitleFontSize.ToString(), new []{AppColorsName.EdgeTimePlotControlAxisTitleFontSize.ToString()}},
                     { AppColorsName.EdgeTimePlotControlEpsilonStroke.ToString(), new []{AppColorsName.EdgeTimePlotControlEpsilonStroke.ToString()}},
                     { AppColorsName.EdgeTimePlotControlMarkerSize.ToString(), new []{AppColorsName.EdgeTimePlotControlMarkerSize.ToString()}},
                     { AppColorsName.EdgeTimePlotControlNegativeMaximum.ToString(), new []{AppColorsName.EdgeTimePlotControlNegativeMaximum.ToString()}},
                     { AppColorsName.EdgeTimePlotControlPositiveMaximum.ToString(), new []{AppColorsName.EdgeTimePlotControlPositiveMaximum.ToString()}},
                     { AppColorsName.HomeProcessCompleteCircleBackgroundBrush.ToString(), new []{AppColorsName.HomeProcessCompleteCircleBackgroundBrush.ToString()}},
                     { AppColorsName.HomeProcessCompleteCircleBorderBrush.ToString(), new []{AppColorsName.HomeProcessCompleteCircleBorderBrush.ToString()}},
                     { AppColorsName.HomeProcessCompleteCircleForegroundBrush.ToString(), new []{AppColorsName.HomeProcessCompleteCircleForegroundBrush.ToString()}},
                     { AppColorsName.HomeProcessCompleteMenuBackgroundBrush.ToString(), new []{AppColorsName.HomeProcessCompleteMenuBackgroundBrush.ToString()}},
                     { AppColorsName.HomeProcessCompleteMenuBorderBrush.ToString(), new []{AppColorsName.HomeProcessCompleteMenuBorderBrush.ToString()}},
                     { AppColorsName.HomeProcessCompleteForegroundBrush.ToString(), new []{AppColorsName.HomeProcessCompleteForegroundBrush.ToString()}},
                     { AppColorsName.HomeProcessCompleteMenuForegroundBrush.ToString(), new []{AppColorsName.HomeProcessCompleteMenuForegroundBrush.ToString()}},
                     { AppColorsName.HomeProcessCompleteBackgroundBrush.ToString(), new []{AppColorsName.HomeProcessCompleteBackgroundBrush.ToString()}},
                     { AppColorsName.HomeProcessCompleteBorderBrush.ToString(), new []{AppColorsName.HomeProcessCompleteBorderBrush.ToString()}},
                     { AppColorsName.UnitPicker_Left_TopStatusBar_Message_Foreground.ToString(), new []{AppColorsName.UnitPicker_Left_TopStatusBar_Message_Foreground.ToString()}},
      { AppColorsName.UnitPicker_Header_SubItemConent_MouseOver_Border.ToString(), new[] { AppColorsName.UnitPicker_Header_SubItemConent_MouseOver_Border.ToString() }},
      { AppColorsName.UnitPicker_Header_SelectedContent_Background.ToString(), new[] { AppColorsName.UnitPicker_Header_SelectedContent_Background.ToString() }},
                     { AppColorsName.DataQueryTableEvenBackground.ToString(), new []{AppColorsName.DataQueryTableEvenBackground.ToString()}},
                     { AppColorsName.DataQueryTableOddBackground.ToString(), new []{AppColorsName.DataQueryTableOddBackground.ToString()}},
                     { AppColorsName.DataQueryTableForeground.ToString(), new []{AppColorsName.DataQueryTableForeground.ToString()}},
                     { AppColorsName.DataQueryTableBackground.ToString(), new []{AppColorsName.DataQueryTableBackground.ToString()}},
                     { AppColorsName.DataQueryTableBorder.ToString(), new []{AppColorsName.DataQueryTableBorder.ToString()}},
                     { AppColorsName.SoftKeyControlBindKeyBackgroundBrush.ToString(), new []{AppColorsName.SoftKeyControlBindKeyBackgroundBrush.ToString()}},
                     { AppColorsName.SoftKeyControlLabelKeyBackgroundBrush.ToString(), new []{AppColorsName.SoftKeyControlLabelKeyBackgroundBrush.ToString()}},
                     { AppColorsName.SoftKeyControlLabelKeyTextBrush.ToString(), new []{AppColorsName.SoftKeyControlLabelKeyTextBrush.ToString()}},
      { AppColorsName.DialogBackground.ToString(), new[] { AppColorsName.DialogBackground.ToString() }},
      { AppColorsName.DialogContentBackground.ToString(), new[] { AppColorsName.DialogContentBackground.ToString() }},
      { AppColorsName.ChangeLotDialogStatus.ToString(), new[] { AppColorsName.ChangeLotDialogStatus.ToString() }},
                     { AppColorsName.CalculationControlButtonDisableForegroundBrush.ToString(), new []{AppColorsName.CalculationControlButtonDisableForegroundBrush.ToString()}},
                     {AppColorsName.CalculationControlButtonForegroundBrush.ToString(), new []{AppColorsName.CalculationControlButtonForegroundBrush.ToString()}},
                     {AppColorsName.CalculationControlBackgroundBrush.ToString(), new []{AppColorsName.CalculationControlBackgroundBrush.ToString()}},
                     {AppColorsName.CalculationControlButtonBackgroundBrush.ToString(), new []{AppColorsName.CalculationControlButtonBackgroundBrush.ToString()}},
                     {AppColorsName.CalculationControlButtonBorderBrush.ToString(), new []{AppColorsName.CalculationControlButtonBorderBrush.ToString()}},
                     {AppColorsName.ChartCursorRulerBackgroundBrush.ToString(), new []{AppColorsName.ChartCursorRulerBackgroundBrush.ToString()}},
                     {AppColorsName.ChartCursorRulerBorderBrush.ToString(), new []{AppColorsName.ChartCursorRulerBorderBrush.ToString()}},
                     {AppColorsName.ChartCursorRulerForegroundBrush.ToString(), new []{AppColorsName.ChartCursorRulerForegroundBrush.ToString()}},
                      };
        }
        #endregion [Constructor, Init]

        #region [Init Command]

        /// <summary>
        /// Creates the command objects the view binds to. Each RelayCommand wraps a method of this
        /// instance and is built without a canExecute delegate, so CanExecute reports true and
        /// these commands never disable their bound controls. Calling this again replaces each
        /// property with a fresh command instance. Bindings see the new instance only if those
        /// properties raise change notification.
        /// </summary>
        void InitCommands()
        {
            // The generic RelayCommand passes its command parameter to PerformWindowLoaded typed
            // as RoutedEventArgs. The view therefore has to supply the Loaded event's arguments as
            // the command parameter for the handler to receive them.
            WindowLoadedCommand = new RelayCommand<RoutedEventArgs>(PerformWindowLoaded);
            // The non-generic RelayCommand wraps a parameterless Action, so any CommandParameter
            // set in the view is ignored and SaveColorsToFile works only from this instance's own
            // state.
            SaveColorsToFileCommand = new RelayCommand(SaveColorsToFile);
            // Loading is a separate command with its own handler, so save and load can be bound to
            // different controls. Like the save command, it ignores any command parameter and is
            // always executable.
            LoadColorsFromFileCommand = new RelayCommand(LoadColorsFromFile);
            // This command takes no parameter, so the closing handler cannot see the Closing
            // event's arguments. Through this command it therefore has no way to cancel the close.
            WindowClosingCommand = new RelayCommand(PerformWindowClosing);
        }

        #endregion [Init Command]

        #region [Color Changed]

        /// <summary>
        /// Pushes the current colour for strColorName into every merged application dictionary that
        /// defines that key. If the key has an entry in colorSchemes, each listed dependent key
        /// is then set to a brush of the same colour. Only the top-level MergedDictionaries of
        /// Application.Current.Resources are searched. Keys defined directly in
        /// Application.Resources, or in dictionaries merged inside a merged dictionary, are not
        /// touched. Resource replacement reaches DynamicResource consumers; StaticResource
        /// references keep the value they first resolved.
        /// </summary>
        void OnColorChanged(string strColorName)
        {
            // These are the application-wide resources, so every window that resolves these keys
            // is affected, not only the colour setup window. Application.Current is null outside a
            // running WPF Application, and the property access then throws NullReferenceException.
            var resource = Application.Current.Resources;
            // In the outer pass, each top-level merged dictionary that defines the changed key
            // gets the raw Color, and the whole dependent pass below then runs once for that
            // dictionary. If the key is defined in two merged dictionaries, the dependent writes
            // happen twice with the same colour. The end state is the same, but each pass creates
            // new brush objects. Replacing a value inside a merged dictionary does not add to or
            // remove from MergedDictionaries, so these writes do not invalidate the foreach
            // enumeration.
            foreach (var mergedDictInResource in resource.MergedDictionaries)
            {
                // MergedDictionaries is a collection of ResourceDictionary, so this type test can
                // only fail for a null element. Its effect is to skip null slots instead of
                // throwing on the Contains call below.
                if (!(mergedDictInResource is ResourceDictionary))
                    continue;

                // Writing through the indexer adds a key that is absent, so this check keeps the
                // method from adding colour entries to dictionaries that never defined them. Only
                // keys that already exist are overwritten.
                if (!mergedDictInResource.Contains(strColorName))
                    continue;

                // The key itself receives a Color value, not a brush. A key whose scheme lists
                // itself, such as TrackerColor mapped to TrackerColor, is overwritten with a
                // SolidColorBrush by the dependent pass and ends up holding a brush. Signed_Curve,
                // whose scheme omits it, keeps the Color. If the property is missing or is not a
                // Color, GetColorByName throws before this dictionary is written.
                mergedDictInResource[strColorName] = GetColorByName(strColorName);
                // colorSchemes must already be built by InitColorSchemes before any colour
                // change arrives; otherwise this line dereferences null.
                if (colorSchemes.ContainsKey(strColorName))
                {
                    // Names absent from colorSchemes skip this pass entirely and change only the
                    // single Color entry written above. Dependents are processed in array order,
                    // and every write in this pass uses the same colour. Order therefore matters
                    // only across separate colour changes, where the last change to touch a shared
                    // key wins.
                    foreach (var item in colorSchemes[strColorName])
                    {
                        // The inner pass scans every top-level merged dictionary again, not only
                        // the one matched by the outer loop, because a dependent key can be
                        // defined in a different dictionary from its source key. Example: if the
                        // Signed_Curve Color lives in one dictionary and Signed_Mark in another,
                        // the Signed_Mark brush is still replaced.
                        foreach (var mergedColorInResource in resource.MergedDictionaries)
                        {
                            // This is the same null-element skip as in the outer loop. Without it,
                            // a null slot would throw on the Contains call that follows.
                            if (!(mergedColorInResource is ResourceDictionary))
                                continue;

                            // A dependent that no top-level merged dictionary defines is passed
                            // over without error. A name in colorSchemes with no matching resource
                            // costs only a lookup, and this pass never adds a new key.
                            if (!mergedColorInResource.Contains(item))
                                continue;

                            // A new SolidColorBrush is built for every write, so dependents never
                            // share a brush instance. The existing brush is replaced rather than
                            // having its Color changed, so it does not matter whether that brush
                            // is frozen. GetColorByName runs again for each write. Example: a
                            // source key found in one dictionary, with four dependents each found
                            // once, costs one reflection call at the source write plus four here,
                            // five in all.
                            mergedColorInResource[item] = new SolidColorBrush(GetColorByName(strColorName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The current value of the colour property named strColorName.
        /// </summary>
        Color GetColorByName(string strColorName)
        {
            // GetType returns the runtime type, GetProperty looks up a public property whose name
            // matches strColorName exactly, case included, and GetValue runs its getter on this
            // instance. The boxed result is unboxed to Color, so the property has to be of type
            // System.Windows.Media.Color. If no such property exists, GetProperty returns null and
            // the call throws NullReferenceException. A property of any other type throws
            // InvalidCastException. Example: TrackerColor reads this instance's TrackerColor
            // property and returns its current value.
            return (Color)GetType().GetProperty(strColorName).GetValue(this);
        }

        #endregion [Color Changed]
    }
}
