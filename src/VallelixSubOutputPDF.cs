/*
 * Provides the CNWPDFPRINT command, which plots the current paper-space layout to a PDF through
 * the "DWG To PDF.pc3" device and then starts an external program, whose path comes from the
 * registry, on that file. VallelixPDFPrint controls the run: it turns off background plotting,
 * checks the plot engine is idle, stores the current layout in CurLyout and copies its settings
 * into a new PlotSettings. setConfig then chooses the paper through getMatchingPaperName and
 * selectOptimizePaperName and copies placement and rotation through setDefaultConfig.
 * makeOutputFilePath then builds a file name that does not already exist, and printPDF drives the
 * plot engine. CurLyout is shared state that setDefaultConfig reads, so it must be assigned before
 * setConfig runs.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using System.Collections.Specialized;

using System.Diagnostics;
using System.IO;

namespace ElroNex
{
    public class VallelixSubOutputPDF : VallelixSuperOutput
    {
        #region internal member
        /// <summary>
        /// Registered by the CommandMethod attribute below. VallelixSubContextMenu sends this name
        /// followed by a space.
        /// </summary>
        internal const string OutputPDFCommand = "CNWPDFPRINT";

        /// <summary>
        /// Assigned in VallelixPDFPrint just before setConfig. setDefaultConfig reads its origin,
        /// centering, paper units and rotation.
        /// </summary>
        private Layout CurLyout;

        #endregion

        #region Output PDF Print
        [CommandMethod(OutputPDFCommand)]
        public void VallelixPDFPrint()
        {
            //エラー時にBACKGROUNDPLOT変数を戻すために必要
            Object bgChange = 0;

            // bgChange starts at 0, so if reading BACKGROUNDPLOT throws, finally writes 0 and
            // never an unread value.
            try
            {
                //バックグラウンドでのプロットを不可にします。
                bgChange = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("BACKGROUNDPLOT");
                // A value of 0 makes the plot run in the foreground, so printPDF has finished the
                // PDF before the program below is started on it.
                Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("BACKGROUNDPLOT", 0);

                Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;

                // Used only to open the layout for reading. It is never committed, and disposing
                // it ends it without changes.
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    using (PlotInfoValidator piv = new PlotInfoValidator())
                    {
                        //PlotInfoValidatorの設定 MediaMatchingPolicy
                        piv.MediaMatchingPolicy = MatchingPolicy.MatchEnabled;

                        //  印刷サーバーがビジー状態であるかをチェックします。
                        //  ビジー状態の場合は何もしません。
                        ProcessPlotState ProcState = PlotFactory.ProcessPlotState;
                        // If a plot is already running, the command ends without a message.
                        // finally still restores BACKGROUNDPLOT.
                        if (ProcState == ProcessPlotState.NotPlotting)
                        {
                            //表示中のレイアウト情報を保持
                            LayoutManager LyoutMgr = LayoutManager.Current;
                            // Opens the layout named by CurrentLayout and keeps it in the field
                            // for later steps.
                            CurLyout = (Layout)trans.GetObject(LyoutMgr.GetLayoutId(LyoutMgr.CurrentLayout), OpenMode.ForRead);

                            //表示中のタブがシートか確認し、シートでない場合はエラー処理
                            if (CurLyout.ModelType)
                            {
                                //エラーメッセージ :"アクティブなレイアウトはシートを表示していません。"
                                VallelixMessage.MsgBox(VallelixMsgType.MsgTypeInfo, VallelixLocalize.GetResourceString(VallelixResources.SheetError));
                                // Returning inside try still runs finally, so BACKGROUNDPLOT is
                                // restored on every exit path.
                                return;
                            }

                            //印刷用のPlotSettingを作成。
                            using (PlotSettings oVPortPlot = new PlotSettings(CurLyout.ModelType))
                            {
                                //表示中のレイアウトの値をコピーする。
                                oVPortPlot.CopyFrom(CurLyout);

                                //プリンタ設定処理部分
                                if (!setConfig(oVPortPlot))
                                {
                                    // setConfig has already shown its own message, so nothing more
                                    // is reported here.
                                    return;
                                }

                                string outputFilePath = "";
                                using (PlotInfo pltInfo = new PlotInfo())
                                {
                                    //PlotInfo用の設定項目追加
                                    pltInfo.Layout = CurLyout.Id;
                                    // The plot uses this adjusted copy, and the layout's stored
                                    // plot settings are left unchanged. If Validate below rejects
                                    // the settings, it throws to the outer catch, which shows the
                                    // print-failed message.
                                    pltInfo.OverrideSettings = oVPortPlot;

                                    //PlotInfoValidatorでOverrideSettingsが正常かチェック。
                                    piv.Validate(pltInfo);

                                    //現在のレイアウトをアクティブにする
                                    LayoutManager.Current.CurrentLayout = CurLyout.LayoutName;

                                    //出力先のファイルパスを生成
                                    string outputPath = VallelixRegAccess.GetRegOutputPath();
                                    // Returns null when the registry path is null. For example, a
                                    // registry folder F, document Plan.dwg and layout Sheet1 give
                                    // F\Plan_Sheet1.pdf.
                                    outputFilePath = makeOutputFilePath(outputPath, doc.Name, CurLyout.LayoutName);
                                    if (outputFilePath == null)
                                    {
                                        //エラーメッセージ :"出力先のPDFが生成できませんでした。"
                                        VallelixMessage.MsgBox(VallelixMsgType.MsgTypeError, 
                                            VallelixLocalize.GetResourceString(VallelixResources.OutPathError));
                                        return;
                                    }

                                    // printPDF turns every engine exception into false, so this is
                                    // the only place a plotting failure is reported.
                                    if (!printPDF(pltInfo, doc.Name, outputFilePath))
                                    {
                                        //エラーメッセージ :"プリントに失敗しました。"
                                        VallelixMessage.MsgBox(VallelixMsgType.MsgTypeError, 
                                            VallelixLocalize.GetResourceString(VallelixResources.AcadPrintError));
                                        return;
                                    }
                                }

                                //印刷が完了した後に、直接印刷の処理を行う。
                                //レジストリからPathの取得、直接印刷
                                string dpsPath = VallelixRegAccess.GetRegDirectPrintAndShare();
                                // At this point the PDF has already been written. Only starting
                                // the external program is skipped.
                                if (dpsPath == null)
                                {
                                    //エラーメッセージ :"直接印刷ファイルが起動できませんでした。"
                                    VallelixMessage.MsgBox(VallelixMsgType.MsgTypeError, 
                                        VallelixLocalize.GetResourceString(VallelixResources.DpsError));
                                    return;
                                }
                                // The quotes keep a path with spaces as one argument after the /r
                                // switch.
                                Process.Start(dpsPath, "/r \"" + outputFilePath + "\"");
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                //エラーメッセージ :"プリントに失敗しました。"
                VallelixMessage.MsgBox(VallelixMsgType.MsgTypeError, VallelixLocalize.GetResourceString(VallelixResources.AcadPrintError));
                // finally still runs after this return and restores BACKGROUNDPLOT.
                return;
            }
            finally
            {
                //バックグラウンドでの印刷を初期に戻す
                Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("BACKGROUNDPLOT", bgChange);
            }

        }

        /// <summary>
        /// Plots one sheet to a file. The engine calls must nest in this order: BeginPlot,
        /// BeginDocument, BeginPage, Begin/EndGenerateGraphics, EndPage, EndDocument, EndPlot. The
        /// progress dialog calls are placed between them. Any exception returns false, and the
        /// using blocks still dispose the page info, dialog and engine.
        /// </summary>
        private static bool printPDF(PlotInfo pltInfo, string docName, string outputFilePath)
        {
            try
            {
                //印刷エンジンの作成(中断用のイベント)
                using (PlotEngine pltEngine = PlotFactory.CreatePublishEngine())
                {
                    // The arguments mean: not a preview, one sheet, show the cancel-sheet button.
                    using (PlotProgressDialog pltPrgDlg = new PlotProgressDialog(false, 1, true))
                    {
                        //印刷の開始
                        pltEngine.BeginPlot(pltPrgDlg, null);

                        //プログレスバーの初期化
                        pltPrgDlg.OnBeginPlot();//printStarts.
                        // Both bars use a 0 to 100 range. Each engine stage moves them forward in
                        // steps: 30, then 60, then 100.
                        pltPrgDlg.PlotProgressPos = 0;
                        pltPrgDlg.LowerPlotProgressRange = 0;
                        pltPrgDlg.UpperPlotProgressRange = 100;
                        pltPrgDlg.IsVisible = true;//PlotProgressDialogのスタート

                        //印刷ドキュメントの開始
                        pltEngine.BeginDocument(pltInfo, docName, null, 1, true, outputFilePath);

                        //プログレスバーの初期化
                        pltPrgDlg.OnBeginSheet();//printStarts.
                        // The BeginDocument call above asks for one copy with plotToFile true, so
                        // the output goes to outputFilePath instead of a device.
                        pltPrgDlg.SheetProgressPos = 0;
                        pltPrgDlg.LowerSheetProgressRange = 0;
                        pltPrgDlg.UpperSheetProgressRange = 100;

                        // BeginPage is passed true as the last-sheet flag, because this document
                        // has only one page.
                        using (PlotPageInfo pageInfo = new PlotPageInfo())
                        {
                            //印刷ページの開始
                            pltEngine.BeginPage(pageInfo, pltInfo, true, null);

                            //印刷内容の作成開始
                            pltEngine.BeginGenerateGraphics(null);
                            pltPrgDlg.SheetProgressPos = 30;
                            pltPrgDlg.PlotProgressPos = 30;

                            //印刷内容の作成終了
                            pltEngine.EndGenerateGraphics(null);
                            pltPrgDlg.SheetProgressPos = 60;
                            pltPrgDlg.PlotProgressPos = 60;

                            //印刷ページの終了 Generated Page.
                            pltEngine.EndPage(null);
                            pltPrgDlg.SheetProgressPos = 100;


                            //印刷ドキュメントの終了
                            pltPrgDlg.OnEndSheet();//writing file
                            pltEngine.EndDocument(null);

                            //印刷の終了
                            pltPrgDlg.PlotProgressPos = 100;
                            pltPrgDlg.OnEndPlot();//done
                            pltEngine.EndPlot(null);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // No message is shown here. VallelixPDFPrint reports a false result as a print
                // failure.
                return false;
            }

            return true;
        }


        /// <summary>
        /// 印刷設定に関わる処理をまとめた
        /// CADとプロットドライバの用紙各サイズ名称が完全一致していることが原則であるが、
        /// ドライバによって名称の定義が異なるため
        /// 最も用紙サイズが近い一致しているものを印刷サイズ（名称）として設定
        /// </summary>
        /// <param name="pltSet"></param>
        /// <returns></returns>
        private bool setConfig(PlotSettings pltSet)
        {
            // Set by getMatchingPaperName when the chosen paper's orientation differs from the
            // layout paper's, and passed to setDefaultConfig.
            bool isRotation = false;
            bool ret = true;
            // The order matters: the PDF device must be current before getMatchingPaperName runs,
            // because it reads paper names and sizes from PlotConfigManager.CurrentConfig.
            try
            {
                //PDFコンバータ指定(標準:DWG To PDF.pc3)
                PlotConfigManager.SetCurrentConfig("DWG To PDF.pc3");

                //プロトプロファイルの設定を初期化
                PlotConfigManager.RefreshList(RefreshCode.All);

                //印刷サイズ（名称）取得
                string paperName = getMatchingPaperName(pltSet, ref isRotation);


                // Assigns the device and the chosen paper to pltSet. Placement and rotation are
                // applied afterwards so they are not reset by this step.
                PlotSettingsValidator psv = PlotSettingsValidator.Current;
                psv.SetPlotConfigurationName(pltSet, "DWG To PDF.pc3", paperName);

                //余白・用紙方向
                setDefaultConfig(pltSet, isRotation);
            }

            catch (System.Exception ex)
            {
                // An exception whose message is eDeviceNotFound is shown as a plotter path error.
                // Any other exception is shown as a print failure.
                if (ex.Message == "eDeviceNotFound")
                {
                    //エラーメッセージ :"プロットドライバのパス設定が間違っています。"
                    VallelixMessage.MsgBox(VallelixMsgType.MsgTypeError, VallelixLocalize.GetResourceString(VallelixResources.PlotterError));
                }
                else
                {
                    //エラーメッセージ :"プリントに失敗しました。"
                    VallelixMessage.MsgBox(VallelixMsgType.MsgTypeError, VallelixLocalize.GetResourceString(VallelixResources.AcadPrintError));
                }
                // The caller then returns without showing a second message.
                ret = false;
            }
            return ret;
        }


        /// <summary>
        /// 余白・用紙の向きを設定
        /// </summary>
        /// <param name="pltSet"></param>
        /// <param name="isRotation"></param>
        private void setDefaultConfig(PlotSettings pltSet, bool isRotation)
        {
            // Placement is copied from CurLyout. For plot types other than Layout, centering is
            // copied, and the origin is copied only when the plot is not centered. For the Layout
            // plot type, the origin is always copied.
            PlotSettingsValidator psv = PlotSettingsValidator.Current;

            if (CurLyout.PlotType != PlotType.Layout)
            {
                psv.SetPlotCentered(pltSet, CurLyout.PlotCentered);
                if (!CurLyout.PlotCentered)
                {
                    psv.SetPlotOrigin(pltSet, CurLyout.PlotOrigin);
                }
            }
            else
            {
                psv.SetPlotOrigin(pltSet, CurLyout.PlotOrigin);
            }


            // Units are set before rotation. A false isRotation copies the layout rotation
            // unchanged.
            psv.SetPlotPaperUnits(pltSet, CurLyout.PlotPaperUnits);
            if (isRotation)
            {
                // The rotation is turned a quarter turn so it matches a paper chosen in the other
                // orientation. 0 and 90 swap, and 180 and 270 swap. For example, a copied
                // Degrees000 becomes Degrees090.
                switch (pltSet.PlotRotation)
                {
                    case PlotRotation.Degrees000:
                        psv.SetPlotRotation(pltSet, PlotRotation.Degrees090);
                        break;
                    case PlotRotation.Degrees090:
                        psv.SetPlotRotation(pltSet, PlotRotation.Degrees000);
                        break;
                    case PlotRotation.Degrees180:
                        psv.SetPlotRotation(pltSet, PlotRotation.Degrees270);
                        break;
                    case PlotRotation.Degrees270:
                        psv.SetPlotRotation(pltSet, PlotRotation.Degrees180);
                        break;
                    default:
                        // Any other value falls back to the layout's own rotation.
                        psv.SetPlotRotation(pltSet, CurLyout.PlotRotation);
                        break;
                }
            }
            else
            {
                psv.SetPlotRotation(pltSet, CurLyout.PlotRotation);
            }
        }


        /// <summary>
        /// Returns the layout's canonical paper name if the device lists it. Otherwise it scans the
        /// device's papers for the smallest leftover width and height that still covers the layout
        /// paper, either upright or rotated, and keeps ties in recordList. selectOptimizePaperName
        /// then picks one paper from that list. isRotation is set when the chosen paper's
        /// orientation differs from the layout paper's.
        /// </summary>
        private static string getMatchingPaperName(PlotSettings pltSet, ref bool isRotation)
        {
            //デフォルトの用紙寸法に当たる用紙が存在する場合は、それを返します。
            if (isPaperNameExists(pltSet.CanonicalMediaName))
            {
                return pltSet.CanonicalMediaName;
            }

            // Adding 0.1 before truncating absorbs floating-point noise. For example, 296.9999
            // becomes 297 instead of 296.
            int desSizeX = (int)(pltSet.PlotPaperSize.X + 0.1);
            int desSizeY = (int)(pltSet.PlotPaperSize.Y + 0.1);
            // The record starts at int.MaxValue, so the first paper that fits is always accepted.
            int recSizeX = int.MaxValue;
            int recSizeY = int.MaxValue;

            //幅・高さともに余る用紙があった時にその用紙を記録
            StringCollection recordList = new StringCollection();
            bool firstFlag = false;

            //最も複数の用紙に当てはまるものを候補に記憶
            StringCollection canMedNmList = PlotConfigManager.CurrentConfig.CanonicalMediaNames;
            foreach (string canMedNm in canMedNmList)
            {
                if (pltSet.CanonicalMediaName == canMedNm)
                {
                    return canMedNm;
                }

                int canSizeX = (int)(PlotConfigManager.CurrentConfig.GetMediaBounds(canMedNm).PageSize.X + 0.1);
                int canSizeY = (int)(PlotConfigManager.CurrentConfig.GetMediaBounds(canMedNm).PageSize.Y + 0.1);
                //回転した場合の用紙サイズ
                int rotSizeX = canSizeX - desSizeY;
                int rotSizeY = canSizeY - desSizeX;

                //そのままでマッチしているか否かをチェック
                canSizeX -= desSizeX;
                canSizeY -= desSizeY;
                // The paper fits upright, and its leftover is no larger than the current record on
                // either axis.
                if (canSizeX >= 0 && canSizeY >= 0 && canSizeX <= recSizeX && canSizeY <= recSizeY)
                {
                    // This is an exact tie, so the paper joins the list. If the list head came
                    // from a rotated fit (firstFlag), that entry is removed first, so an upright
                    // fit wins a tie.
                    if (canSizeX == recSizeX && canSizeY == recSizeY)
                    {
                        //最初に一致した時
                        if (firstFlag)
                        {
                            recordList.RemoveAt(0);
                            firstFlag = false;
                        }
                        recordList.Add(canMedNm);
                    }
                    else
                    {
                        // Here one axis is strictly smaller, so a new best replaces the whole
                        // list.
                        recordList.Clear();
                        recordList.Add(canMedNm);
                        recSizeX = canSizeX;
                        recSizeY = canSizeY;
                    }
                }
                //回転した場合に用紙サイズにマッチしているか否かをチェック.ただし、マッチしない場合にはリストに追加しない
                if (rotSizeX >= 0 && rotSizeY >= 0 && rotSizeX < recSizeX && rotSizeY < recSizeY)
                {
                    recordList.Clear();
                    recordList.Add(canMedNm);
                    recSizeX = rotSizeX;
                    recSizeY = rotSizeY;
                    firstFlag = true;
                }
            }
            // Also handles an empty list by falling back to the largest paper.
            string paperName = selectOptimizePaperName(pltSet, recordList);

            //回転したかどうかを判定
            int paperSizeX = (int)(PlotConfigManager.CurrentConfig.GetMediaBounds(paperName).PageSize.X + 0.1);
            int paperSizeY = (int)(PlotConfigManager.CurrentConfig.GetMediaBounds(paperName).PageSize.Y + 0.1);
            // Compares orientations only. For example, design 420x297 (landscape) and chosen paper
            // 297x420 (portrait) set isRotation to true.
            if (desSizeX < desSizeY && paperSizeX > paperSizeY
                || desSizeX > desSizeY && paperSizeX < paperSizeY)
            {
                isRotation = true;
            }
            return paperName;
        }


        /// <summary>
        /// For each candidate, computes layout margin minus paper unprintable margin plus 0.1 on
        /// each side. Papers where all four values are zero or more are preferred, and among them
        /// the smallest sum wins. Until such a paper is found, the smallest sum of absolute values
        /// is kept as a fallback. For example, layout left margin 5 and paper left margin 5.05 give
        /// 0.05, which passes.
        /// </summary>
        private static string selectOptimizePaperName(PlotSettings pltSet, StringCollection paperList)
        {
            //一つも当てはまる用紙がない場合は最大の用紙を返します
            if (paperList.Count == 0)
            {
                return getMaximumPaperSize();
            }

            //余白すべてが正で、用紙寸法の余りが最も少ない用紙を返します。
            string optPaperName = null;
            double minMarginL = pltSet.PlotPaperMargins.MinPoint.X;
            double minMarginB = pltSet.PlotPaperMargins.MinPoint.Y;
            double minMarginR = pltSet.PlotPaperMargins.MaxPoint.X;
            double minMarginT = pltSet.PlotPaperMargins.MaxPoint.Y;
            // Four double.MaxValue values add up to +Infinity, so the first fitting candidate's
            // finite sum always wins.
            double difMarginL = double.MaxValue;
            double difMarginB = double.MaxValue;
            double difMarginR = double.MaxValue;
            double difMarginT = double.MaxValue;
            double absMarginL = double.MaxValue;
            double absMarginB = double.MaxValue;
            double absMarginR = double.MaxValue;
            double absMarginT = double.MaxValue;
            double mgL, mgB, mgR, mgT;
            bool isMarginFit = false;
            foreach (string canMedNm in paperList)
            {
                Point2d lowerLeft = PlotConfigManager.CurrentConfig.GetMediaBounds(canMedNm).LowerLeftPrintableArea;
                mgL = lowerLeft.X;
                mgB = lowerLeft.Y;
                mgR = PlotConfigManager.CurrentConfig.GetMediaBounds(canMedNm).PageSize.X
                    - PlotConfigManager.CurrentConfig.GetMediaBounds(canMedNm).UpperRightPrintableArea.X;
                mgT = PlotConfigManager.CurrentConfig.GetMediaBounds(canMedNm).PageSize.Y
                    - PlotConfigManager.CurrentConfig.GetMediaBounds(canMedNm).UpperRightPrintableArea.Y;
                mgL = minMarginL - mgL + 0.1;
                mgB = minMarginB - mgB + 0.1;
                mgR = minMarginR - mgR + 0.1;
                mgT = minMarginT - mgT + 0.1;
                if (mgL >= 0.0 && mgB >= 0.0 && mgR >= 0.0 && mgT >= 0.0)
                {
                    if (mgL + mgB + mgR + mgT < difMarginL + difMarginB + difMarginR + difMarginT)
                    {
                        difMarginL = mgL;
                        difMarginB = mgB;
                        difMarginR = mgR;
                        difMarginT = mgT;
                        optPaperName = canMedNm;
                        isMarginFit = true;
                    }
                }
                else if (!isMarginFit)
                {
                    mgL = Math.Abs(mgL);
                    mgB = Math.Abs(mgB);
                    mgR = Math.Abs(mgR);
                    mgT = Math.Abs(mgT);
                    if (mgL + mgB + mgR + mgT < absMarginL + absMarginB + absMarginR + absMarginT)
                    {
                        absMarginL = mgL;
                        absMarginB = mgB;
                        absMarginR = mgR;
                        absMarginT = mgT;
                        optPaperName = canMedNm;
                    }
                }
            }

            //念のため条件分岐
            if (optPaperName != null)
            {
                return optPaperName;
            }
            // Used only if no candidate set optPaperName.
            return paperList[0];
        }


        /// <summary>
        /// 指定用紙がプロットドライバに存在するか
        /// </summary>
        /// <param name="paperName"></param>
        /// <returns></returns>
        private static bool isPaperNameExists(string paperName)
        {

            // Uses an ordinal, case-sensitive string comparison and scans the whole list. The
            // result is true if any entry matches.
            bool ret = false;

            //一致する用紙をチェック
            StringCollection canMedNmList = PlotConfigManager.CurrentConfig.CanonicalMediaNames;
            foreach (string canMedNm in canMedNmList)
            {
                if (paperName == canMedNm)
                {
                    ret = true;
                }
            }
            return ret;
        }


        /// <summary>
        /// 用紙寸法が最大の用紙のCanonicalMediaNameを返します。
        /// </summary>
        /// <returns></returns>
        private static string getMaximumPaperSize()
        {
            // Turns each paper to portrait (short side as X, long side as Y). A paper replaces the
            // current maximum only if it is at least as large on both sides, so with <= a later
            // paper of equal size also wins. A paper larger on one side and smaller on the other
            // is skipped. For example, after 297x420, a 200x500 paper is skipped because 200 <
            // 297.
            string maxPaperName = "";
            double maxPaperSizeX = double.MinValue;
            double maxPaperSizeY = double.MinValue;

            StringCollection canMedNmList = PlotConfigManager.CurrentConfig.CanonicalMediaNames;
            foreach (string canMedNm in canMedNmList)
            {
                double x = PlotConfigManager.CurrentConfig.GetMediaBounds(canMedNm).PageSize.X;
                double y = PlotConfigManager.CurrentConfig.GetMediaBounds(canMedNm).PageSize.Y;
                if (x < y)
                {
                    if (maxPaperSizeX <= x && maxPaperSizeY <= y)
                    {
                        maxPaperSizeX = x;
                        maxPaperSizeY = y;
                        maxPaperName = canMedNm;
                    }
                }
                else
                {
                    if (maxPaperSizeX <= y && maxPaperSizeY <= x)
                    {
                        maxPaperSizeX = y;
                        maxPaperSizeY = x;
                        maxPaperName = canMedNm;
                    }
                }
            }
            return maxPaperName;
        }


        /// <summary>
        /// 渡ってきた情報より、デフォルトのPDF出力先パスを返す。
        /// PDFファイルが重複していた場合には_1から_999まで追加して重複回避
        /// </summary>
        /// <param name="path"></param>
        /// <param name="docName"></param>
        /// <param name="layoutName"></param>
        /// <returns></returns>
        private static string makeOutputFilePath(string path, string docName, string layoutName)
        {
            // A null folder, document name or layout name gives null, which the caller reports as
            // an output-path error.
            string outputFilePath = null;
            if (path != null && docName != null && layoutName != null)
            {
                //出力先パス + "\" + 図面名 + "_" + レイアウト名
                string mainPath = path + "\\" + Path.GetFileNameWithoutExtension(docName) + "_" + layoutName;

                //重複された場合に対応
                outputFilePath = mainPath + ".pdf";
                // When Plan_Sheet1.pdf exists, the loop tries Plan_Sheet1_1.pdf, then _2, and so
                // on up to _999, and takes the first free name. If all of them exist, the base
                // name is kept.
                if (File.Exists(outputFilePath))
                {
                    String tempPath = null;
                    for (short i = 1; i < 1000; i++)
                    {
                        tempPath = mainPath + "_" + i + ".pdf";
                        if (!File.Exists(tempPath))
                        {
                            outputFilePath = tempPath;
                            break;
                        }
                    }
                }
            }
            else
            {
                outputFilePath = null;
            }
            return outputFilePath;

        }
        #endregion

    }
}
