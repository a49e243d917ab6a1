using System;
using System.Collections.Generic;
using System.ServiceProcess;

namespace ConfigBuilder
{
    partial class SocketStoredProcedureForm
    {
        public class SocketMode
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        public class SocketProtocol
        {
            public string Name { get; set; }
            public System.Net.Sockets.ProtocolType Value { get; set; }
        }



        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab10 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab11 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._additionalDebuggingCheckBox = new System.Windows.Forms.CheckBox();
            this._nameTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.sniffingEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this._openPortOnFirewallCheckBox = new System.Windows.Forms.CheckBox();
            this._protocolComboBox = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this._modeComboBox = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this._addressIPTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._ipLabel = new System.Windows.Forms.Label();
            this._cutClientAfterTimeoutCheckBox = new System.Windows.Forms.CheckBox();
            this._cutClientAfterFirstFrameCheckBox = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._packetSizeTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._handleIncomingDataImmidiatelyCheckBox = new System.Windows.Forms.CheckBox();
            this._lengthTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label14 = new System.Windows.Forms.Label();
            this._endOfFileCharacterTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label2 = new System.Windows.Forms.Label();
            this._ipPortTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label3 = new System.Windows.Forms.Label();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._customNameTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label9 = new System.Windows.Forms.Label();
            this._thirdParamterInStoredProcedureAvailableCheckBox = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this._connectionStringTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label13 = new System.Windows.Forms.Label();
            this._storedProcedureNameTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label12 = new System.Windows.Forms.Label();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._executeSingleLoopButton = new Infragistics.Win.Misc.UltraButton();
            this._turnOffWorkerThreadCheckBox = new System.Windows.Forms.CheckBox();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.outputComEnabled = new System.Windows.Forms.CheckBox();
            this.outputOptionalGroupBox = new System.Windows.Forms.GroupBox();
            this.outputTxFlowCTS = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.outputErrorCharacter = new System.Windows.Forms.ComboBox();
            this.outputXoffCharacter = new System.Windows.Forms.ComboBox();
            this.outputXonCharacter = new System.Windows.Forms.ComboBox();
            this.outputNullDiscard = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.outputAbortOnError = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.outputRecvQueueLength = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.outputErrorReplacement = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.outputPolingInterval = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.outputpoling = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.outputEOFCharacter = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.outputbyByte = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.outputHandshake = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.outputparity = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.outputStopBits = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.outputDataBits = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.outputLineSpeed = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.outputPortNo = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.outputSocketEnabled = new System.Windows.Forms.CheckBox();
            this.outputOpenPortOnFirewallCheckBox = new System.Windows.Forms.CheckBox();
            this.outputProtocolComboBox = new System.Windows.Forms.ComboBox();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.outputModeComboBox = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.outputAddressIPTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label8 = new System.Windows.Forms.Label();
            this.outputCutClientAfterTimeoutCheckBox = new System.Windows.Forms.CheckBox();
            this.outputCutClientAfterFirstFrameCheckBox = new System.Windows.Forms.CheckBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.outputPacketSizeTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.outputHandleIncomingDataImmidiatelyCheckBox = new System.Windows.Forms.CheckBox();
            this.outputLengthTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label37 = new System.Windows.Forms.Label();
            this.outputEndOfFileCharacterTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label38 = new System.Windows.Forms.Label();
            this.outputIpPortTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label39 = new System.Windows.Forms.Label();
            this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
            this.OkBtn = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this._modeSource = new System.Windows.Forms.BindingSource(this.components);
            this._protocolSource = new System.Windows.Forms.BindingSource(this.components);
            this.outputModeSource = new System.Windows.Forms.BindingSource(this.components);
            this.outputProtocolSource = new System.Windows.Forms.BindingSource(this.components);
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nameTextBox)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._addressIPTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._packetSizeTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._lengthTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._endOfFileCharacterTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ipPortTextBox)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._customNameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._thirdParamterInStoredProcedureAvailableCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._connectionStringTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._storedProcedureNameTextBox)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl5.SuspendLayout();
            this.outputOptionalGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputTxFlowCTS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputNullDiscard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputAbortOnError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputRecvQueueLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputErrorReplacement)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputPolingInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputpoling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputbyByte)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputAddressIPTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputPacketSizeTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputLengthTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputEndOfFileCharacterTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputIpPortTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl)).BeginInit();
            this.ultraTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._modeSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._protocolSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputModeSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputProtocolSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this._additionalDebuggingCheckBox);
            this.ultraTabPageControl1.Controls.Add(this._nameTextBox);
            this.ultraTabPageControl1.Controls.Add(this.label1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(508, 473);
            // 
            // _additionalDebuggingCheckBox
            // 
            this._additionalDebuggingCheckBox.AutoSize = true;
            this._additionalDebuggingCheckBox.Location = new System.Drawing.Point(19, 59);
            this._additionalDebuggingCheckBox.Name = "_additionalDebuggingCheckBox";
            this._additionalDebuggingCheckBox.Size = new System.Drawing.Size(120, 17);
            this._additionalDebuggingCheckBox.TabIndex = 8;
            this._additionalDebuggingCheckBox.Text = "Extra debug logging";
            this._additionalDebuggingCheckBox.UseVisualStyleBackColor = true;
            // 
            // _nameTextBox
            // 
            this._nameTextBox.Location = new System.Drawing.Point(64, 16);
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.Size = new System.Drawing.Size(440, 21);
            this._nameTextBox.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(16, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Name";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.sniffingEnabledCheckBox);
            this.ultraTabPageControl3.Controls.Add(this._openPortOnFirewallCheckBox);
            this.ultraTabPageControl3.Controls.Add(this._protocolComboBox);
            this.ultraTabPageControl3.Controls.Add(this.label16);
            this.ultraTabPageControl3.Controls.Add(this.label15);
            this.ultraTabPageControl3.Controls.Add(this._modeComboBox);
            this.ultraTabPageControl3.Controls.Add(this.label10);
            this.ultraTabPageControl3.Controls.Add(this.label11);
            this.ultraTabPageControl3.Controls.Add(this.label7);
            this.ultraTabPageControl3.Controls.Add(this._addressIPTextBox);
            this.ultraTabPageControl3.Controls.Add(this._ipLabel);
            this.ultraTabPageControl3.Controls.Add(this._cutClientAfterTimeoutCheckBox);
            this.ultraTabPageControl3.Controls.Add(this._cutClientAfterFirstFrameCheckBox);
            this.ultraTabPageControl3.Controls.Add(this.label6);
            this.ultraTabPageControl3.Controls.Add(this.label5);
            this.ultraTabPageControl3.Controls.Add(this.label4);
            this.ultraTabPageControl3.Controls.Add(this._packetSizeTextBox);
            this.ultraTabPageControl3.Controls.Add(this._handleIncomingDataImmidiatelyCheckBox);
            this.ultraTabPageControl3.Controls.Add(this._lengthTextBox);
            this.ultraTabPageControl3.Controls.Add(this.label14);
            this.ultraTabPageControl3.Controls.Add(this._endOfFileCharacterTextBox);
            this.ultraTabPageControl3.Controls.Add(this.label2);
            this.ultraTabPageControl3.Controls.Add(this._ipPortTextBox);
            this.ultraTabPageControl3.Controls.Add(this.label3);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(508, 473);
            // 
            // sniffingEnabledCheckBox
            // 
            this.sniffingEnabledCheckBox.AutoSize = true;
            this.sniffingEnabledCheckBox.Location = new System.Drawing.Point(240, 46);
            this.sniffingEnabledCheckBox.Name = "sniffingEnabledCheckBox";
            this.sniffingEnabledCheckBox.Size = new System.Drawing.Size(95, 17);
            this.sniffingEnabledCheckBox.TabIndex = 46;
            this.sniffingEnabledCheckBox.Text = "Enable sniffing";
            this.sniffingEnabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // _openPortOnFirewallCheckBox
            // 
            this._openPortOnFirewallCheckBox.AutoSize = true;
            this._openPortOnFirewallCheckBox.Location = new System.Drawing.Point(240, 117);
            this._openPortOnFirewallCheckBox.Name = "_openPortOnFirewallCheckBox";
            this._openPortOnFirewallCheckBox.Size = new System.Drawing.Size(102, 17);
            this._openPortOnFirewallCheckBox.TabIndex = 45;
            this._openPortOnFirewallCheckBox.Text = "Open on firewall";
            this._openPortOnFirewallCheckBox.UseVisualStyleBackColor = true;
            // 
            // _protocolComboBox
            // 
            this._protocolComboBox.FormattingEnabled = true;
            this._protocolComboBox.Location = new System.Drawing.Point(113, 79);
            this._protocolComboBox.Name = "_protocolComboBox";
            this._protocolComboBox.Size = new System.Drawing.Size(121, 21);
            this._protocolComboBox.TabIndex = 44;
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Location = new System.Drawing.Point(6, 82);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(90, 16);
            this.label16.TabIndex = 43;
            this.label16.Text = "Protocol";
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Location = new System.Drawing.Point(6, 47);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(90, 16);
            this.label15.TabIndex = 42;
            this.label15.Text = "Mode";
            // 
            // _modeComboBox
            // 
            this._modeComboBox.FormattingEnabled = true;
            this._modeComboBox.Location = new System.Drawing.Point(113, 44);
            this._modeComboBox.Name = "_modeComboBox";
            this._modeComboBox.Size = new System.Drawing.Size(121, 21);
            this._modeComboBox.TabIndex = 41;
            this._modeComboBox.SelectedIndexChanged += new System.EventHandler(this._modeComboBox_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(3, 11);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(239, 16);
            this.label10.TabIndex = 40;
            this.label10.Text = "General";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label11.Location = new System.Drawing.Point(3, 27);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(487, 1);
            this.label11.TabIndex = 39;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(240, 188);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(97, 14);
            this.label7.TabIndex = 36;
            this.label7.Text = "bytes";
            // 
            // _addressIPTextBox
            // 
            this._addressIPTextBox.Location = new System.Drawing.Point(113, 149);
            this._addressIPTextBox.Name = "_addressIPTextBox";
            this._addressIPTextBox.Size = new System.Drawing.Size(121, 21);
            this._addressIPTextBox.TabIndex = 35;
            // 
            // _ipLabel
            // 
            this._ipLabel.BackColor = System.Drawing.Color.Transparent;
            this._ipLabel.Location = new System.Drawing.Point(6, 154);
            this._ipLabel.Name = "_ipLabel";
            this._ipLabel.Size = new System.Drawing.Size(65, 16);
            this._ipLabel.TabIndex = 34;
            this._ipLabel.Text = "Address IP";
            // 
            // _cutClientAfterTimeoutCheckBox
            // 
            this._cutClientAfterTimeoutCheckBox.AutoSize = true;
            this._cutClientAfterTimeoutCheckBox.Location = new System.Drawing.Point(9, 400);
            this._cutClientAfterTimeoutCheckBox.Name = "_cutClientAfterTimeoutCheckBox";
            this._cutClientAfterTimeoutCheckBox.Size = new System.Drawing.Size(131, 17);
            this._cutClientAfterTimeoutCheckBox.TabIndex = 31;
            this._cutClientAfterTimeoutCheckBox.Text = "Cut client after timeout";
            this._cutClientAfterTimeoutCheckBox.UseVisualStyleBackColor = true;
            // 
            // _cutClientAfterFirstFrameCheckBox
            // 
            this._cutClientAfterFirstFrameCheckBox.AutoSize = true;
            this._cutClientAfterFirstFrameCheckBox.Location = new System.Drawing.Point(9, 377);
            this._cutClientAfterFirstFrameCheckBox.Name = "_cutClientAfterFirstFrameCheckBox";
            this._cutClientAfterFirstFrameCheckBox.Size = new System.Drawing.Size(142, 17);
            this._cutClientAfterFirstFrameCheckBox.TabIndex = 30;
            this._cutClientAfterFirstFrameCheckBox.Text = "Cut client after first frame";
            this._cutClientAfterFirstFrameCheckBox.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(6, 238);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(239, 16);
            this.label6.TabIndex = 29;
            this.label6.Text = "Choose the condtion to handle incoming data";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label5.Location = new System.Drawing.Point(6, 254);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(487, 1);
            this.label5.TabIndex = 28;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(6, 188);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 14);
            this.label4.TabIndex = 27;
            this.label4.Text = "Max packet size";
            // 
            // _packetSizeTextBox
            // 
            this._packetSizeTextBox.Location = new System.Drawing.Point(113, 184);
            this._packetSizeTextBox.Name = "_packetSizeTextBox";
            this._packetSizeTextBox.Size = new System.Drawing.Size(121, 21);
            this._packetSizeTextBox.TabIndex = 26;
            this._packetSizeTextBox.Text = "8000";
            // 
            // _handleIncomingDataImmidiatelyCheckBox
            // 
            this._handleIncomingDataImmidiatelyCheckBox.AutoSize = true;
            this._handleIncomingDataImmidiatelyCheckBox.Location = new System.Drawing.Point(9, 270);
            this._handleIncomingDataImmidiatelyCheckBox.Name = "_handleIncomingDataImmidiatelyCheckBox";
            this._handleIncomingDataImmidiatelyCheckBox.Size = new System.Drawing.Size(138, 17);
            this._handleIncomingDataImmidiatelyCheckBox.TabIndex = 25;
            this._handleIncomingDataImmidiatelyCheckBox.Text = "Handle what you\'ve got";
            this._handleIncomingDataImmidiatelyCheckBox.UseVisualStyleBackColor = true;
            this._handleIncomingDataImmidiatelyCheckBox.CheckedChanged += new System.EventHandler(this._handleIncomingDataImmidiatelyCheckBox_CheckedChanged);
            // 
            // _lengthTextBox
            // 
            this._lengthTextBox.Location = new System.Drawing.Point(223, 333);
            this._lengthTextBox.Name = "_lengthTextBox";
            this._lengthTextBox.Size = new System.Drawing.Size(91, 21);
            this._lengthTextBox.TabIndex = 24;
            this._lengthTextBox.Text = "8000";
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Location = new System.Drawing.Point(6, 338);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(194, 16);
            this.label14.TabIndex = 23;
            this.label14.Text = "Received the following number of bytes";
            // 
            // _endOfFileCharacterTextBox
            // 
            this._endOfFileCharacterTextBox.Location = new System.Drawing.Point(223, 306);
            this._endOfFileCharacterTextBox.Name = "_endOfFileCharacterTextBox";
            this._endOfFileCharacterTextBox.Size = new System.Drawing.Size(270, 21);
            this._endOfFileCharacterTextBox.TabIndex = 20;
            this._endOfFileCharacterTextBox.Text = "<CR><LR>";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(6, 311);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(187, 16);
            this.label2.TabIndex = 19;
            this.label2.Text = "Met the following EOF chars pattern";
            // 
            // _ipPortTextBox
            // 
            this._ipPortTextBox.Location = new System.Drawing.Point(113, 114);
            this._ipPortTextBox.Name = "_ipPortTextBox";
            this._ipPortTextBox.Size = new System.Drawing.Size(121, 21);
            this._ipPortTextBox.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(6, 118);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 16);
            this.label3.TabIndex = 16;
            this.label3.Text = "Port";
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this._customNameTextBox);
            this.ultraTabPageControl4.Controls.Add(this.label9);
            this.ultraTabPageControl4.Controls.Add(this._thirdParamterInStoredProcedureAvailableCheckBox);
            this.ultraTabPageControl4.Controls.Add(this._connectionStringTextBox);
            this.ultraTabPageControl4.Controls.Add(this.label13);
            this.ultraTabPageControl4.Controls.Add(this._storedProcedureNameTextBox);
            this.ultraTabPageControl4.Controls.Add(this.label12);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(508, 473);
            // 
            // _customNameTextBox
            // 
            this._customNameTextBox.Location = new System.Drawing.Point(144, 94);
            this._customNameTextBox.MaxLength = 32000;
            this._customNameTextBox.Name = "_customNameTextBox";
            this._customNameTextBox.Size = new System.Drawing.Size(352, 21);
            this._customNameTextBox.TabIndex = 21;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(8, 94);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(128, 16);
            this.label9.TabIndex = 20;
            this.label9.Text = "Custom name";
            // 
            // _thirdParamterInStoredProcedureAvailableCheckBox
            // 
            this._thirdParamterInStoredProcedureAvailableCheckBox.BackColor = System.Drawing.Color.Transparent;
            this._thirdParamterInStoredProcedureAvailableCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this._thirdParamterInStoredProcedureAvailableCheckBox.Location = new System.Drawing.Point(11, 59);
            this._thirdParamterInStoredProcedureAvailableCheckBox.Name = "_thirdParamterInStoredProcedureAvailableCheckBox";
            this._thirdParamterInStoredProcedureAvailableCheckBox.Size = new System.Drawing.Size(352, 20);
            this._thirdParamterInStoredProcedureAvailableCheckBox.TabIndex = 19;
            this._thirdParamterInStoredProcedureAvailableCheckBox.Text = "third paramater in stored procedure available";
            // 
            // _connectionStringTextBox
            // 
            this._connectionStringTextBox.Location = new System.Drawing.Point(144, 32);
            this._connectionStringTextBox.MaxLength = 32000;
            this._connectionStringTextBox.Name = "_connectionStringTextBox";
            this._connectionStringTextBox.Size = new System.Drawing.Size(352, 21);
            this._connectionStringTextBox.TabIndex = 18;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(8, 32);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(128, 16);
            this.label13.TabIndex = 17;
            this.label13.Text = "Connection string";
            // 
            // _storedProcedureNameTextBox
            // 
            this._storedProcedureNameTextBox.Location = new System.Drawing.Point(144, 6);
            this._storedProcedureNameTextBox.MaxLength = 32000;
            this._storedProcedureNameTextBox.Name = "_storedProcedureNameTextBox";
            this._storedProcedureNameTextBox.Size = new System.Drawing.Size(352, 21);
            this._storedProcedureNameTextBox.TabIndex = 16;
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Location = new System.Drawing.Point(8, 8);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(128, 16);
            this.label12.TabIndex = 15;
            this.label12.Text = "Stored procedure name";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this._executeSingleLoopButton);
            this.ultraTabPageControl2.Controls.Add(this._turnOffWorkerThreadCheckBox);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(508, 473);
            // 
            // _executeSingleLoopButton
            // 
            this._executeSingleLoopButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this._executeSingleLoopButton.Location = new System.Drawing.Point(153, 22);
            this._executeSingleLoopButton.Name = "_executeSingleLoopButton";
            this._executeSingleLoopButton.Size = new System.Drawing.Size(123, 23);
            this._executeSingleLoopButton.TabIndex = 27;
            this._executeSingleLoopButton.Text = "&Execute single loop";
            this._executeSingleLoopButton.Click += new System.EventHandler(this._executeSingleLoopButton_Click);
            // 
            // _turnOffWorkerThreadCheckBox
            // 
            this._turnOffWorkerThreadCheckBox.AutoSize = true;
            this._turnOffWorkerThreadCheckBox.Location = new System.Drawing.Point(16, 26);
            this._turnOffWorkerThreadCheckBox.Name = "_turnOffWorkerThreadCheckBox";
            this._turnOffWorkerThreadCheckBox.Size = new System.Drawing.Size(131, 17);
            this._turnOffWorkerThreadCheckBox.TabIndex = 26;
            this._turnOffWorkerThreadCheckBox.Text = "Turn off worker thread";
            this._turnOffWorkerThreadCheckBox.UseVisualStyleBackColor = true;
            this._turnOffWorkerThreadCheckBox.CheckedChanged += new System.EventHandler(this._turnOffWorkerThreadCheckBox_CheckedChanged);
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.outputComEnabled);
            this.ultraTabPageControl5.Controls.Add(this.outputOptionalGroupBox);
            this.ultraTabPageControl5.Controls.Add(this.groupBox4);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(508, 473);
            // 
            // outputComEnabled
            // 
            this.outputComEnabled.AutoSize = true;
            this.outputComEnabled.Location = new System.Drawing.Point(3, 3);
            this.outputComEnabled.Name = "outputComEnabled";
            this.outputComEnabled.Size = new System.Drawing.Size(65, 17);
            this.outputComEnabled.TabIndex = 32;
            this.outputComEnabled.Text = "Enabled";
            this.outputComEnabled.UseVisualStyleBackColor = true;
            // 
            // outputOptionalGroupBox
            // 
            this.outputOptionalGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.outputOptionalGroupBox.Controls.Add(this.outputTxFlowCTS);
            this.outputOptionalGroupBox.Controls.Add(this.outputErrorCharacter);
            this.outputOptionalGroupBox.Controls.Add(this.outputXoffCharacter);
            this.outputOptionalGroupBox.Controls.Add(this.outputXonCharacter);
            this.outputOptionalGroupBox.Controls.Add(this.outputNullDiscard);
            this.outputOptionalGroupBox.Controls.Add(this.outputAbortOnError);
            this.outputOptionalGroupBox.Controls.Add(this.outputRecvQueueLength);
            this.outputOptionalGroupBox.Controls.Add(this.label17);
            this.outputOptionalGroupBox.Controls.Add(this.label18);
            this.outputOptionalGroupBox.Controls.Add(this.label19);
            this.outputOptionalGroupBox.Controls.Add(this.label20);
            this.outputOptionalGroupBox.Controls.Add(this.outputErrorReplacement);
            this.outputOptionalGroupBox.Location = new System.Drawing.Point(3, 176);
            this.outputOptionalGroupBox.Name = "outputOptionalGroupBox";
            this.outputOptionalGroupBox.Size = new System.Drawing.Size(488, 152);
            this.outputOptionalGroupBox.TabIndex = 31;
            this.outputOptionalGroupBox.TabStop = false;
            this.outputOptionalGroupBox.Text = "Optional";
            // 
            // outputTxFlowCTS
            // 
            this.outputTxFlowCTS.BackColor = System.Drawing.Color.Transparent;
            this.outputTxFlowCTS.BackColorInternal = System.Drawing.Color.Transparent;
            this.outputTxFlowCTS.Enabled = false;
            this.outputTxFlowCTS.Location = new System.Drawing.Point(248, 112);
            this.outputTxFlowCTS.Name = "outputTxFlowCTS";
            this.outputTxFlowCTS.Size = new System.Drawing.Size(224, 20);
            this.outputTxFlowCTS.TabIndex = 40;
            this.outputTxFlowCTS.Text = "TxFlowCTS";
            // 
            // outputErrorCharacter
            // 
            this.outputErrorCharacter.Enabled = false;
            this.outputErrorCharacter.Items.AddRange(new object[] {
            "<CR>",
            "<LF>"});
            this.outputErrorCharacter.Location = new System.Drawing.Point(352, 32);
            this.outputErrorCharacter.Name = "outputErrorCharacter";
            this.outputErrorCharacter.Size = new System.Drawing.Size(121, 21);
            this.outputErrorCharacter.TabIndex = 39;
            this.outputErrorCharacter.Text = "<CR>";
            // 
            // outputXoffCharacter
            // 
            this.outputXoffCharacter.Enabled = false;
            this.outputXoffCharacter.Items.AddRange(new object[] {
            "<CR>",
            "<LF>"});
            this.outputXoffCharacter.Location = new System.Drawing.Point(352, 56);
            this.outputXoffCharacter.Name = "outputXoffCharacter";
            this.outputXoffCharacter.Size = new System.Drawing.Size(121, 21);
            this.outputXoffCharacter.TabIndex = 35;
            this.outputXoffCharacter.Text = "<CR>";
            // 
            // outputXonCharacter
            // 
            this.outputXonCharacter.Enabled = false;
            this.outputXonCharacter.Items.AddRange(new object[] {
            "<CR>",
            "<LF>"});
            this.outputXonCharacter.Location = new System.Drawing.Point(120, 56);
            this.outputXonCharacter.Name = "outputXonCharacter";
            this.outputXonCharacter.Size = new System.Drawing.Size(121, 21);
            this.outputXonCharacter.TabIndex = 34;
            this.outputXonCharacter.Text = "<CR>";
            // 
            // outputNullDiscard
            // 
            this.outputNullDiscard.BackColor = System.Drawing.Color.Transparent;
            this.outputNullDiscard.BackColorInternal = System.Drawing.Color.Transparent;
            this.outputNullDiscard.Enabled = false;
            this.outputNullDiscard.Location = new System.Drawing.Point(16, 112);
            this.outputNullDiscard.Name = "outputNullDiscard";
            this.outputNullDiscard.Size = new System.Drawing.Size(224, 20);
            this.outputNullDiscard.TabIndex = 33;
            this.outputNullDiscard.Text = "Discard null values";
            // 
            // outputAbortOnError
            // 
            this.outputAbortOnError.BackColor = System.Drawing.Color.Transparent;
            this.outputAbortOnError.BackColorInternal = System.Drawing.Color.Transparent;
            this.outputAbortOnError.Enabled = false;
            this.outputAbortOnError.Location = new System.Drawing.Point(248, 78);
            this.outputAbortOnError.Name = "outputAbortOnError";
            this.outputAbortOnError.Size = new System.Drawing.Size(224, 20);
            this.outputAbortOnError.TabIndex = 32;
            this.outputAbortOnError.Text = "Abort on Error";
            // 
            // outputRecvQueueLength
            // 
            this.outputRecvQueueLength.Enabled = false;
            this.outputRecvQueueLength.Location = new System.Drawing.Point(120, 78);
            this.outputRecvQueueLength.MaxValue = 255;
            this.outputRecvQueueLength.MinValue = 0;
            this.outputRecvQueueLength.Name = "outputRecvQueueLength";
            this.outputRecvQueueLength.NullText = "0";
            this.outputRecvQueueLength.PromptChar = ' ';
            this.outputRecvQueueLength.Size = new System.Drawing.Size(120, 21);
            this.outputRecvQueueLength.TabIndex = 31;
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Location = new System.Drawing.Point(16, 78);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(96, 32);
            this.label17.TabIndex = 30;
            this.label17.Text = "Receive Queue Length";
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Location = new System.Drawing.Point(248, 54);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(96, 16);
            this.label18.TabIndex = 28;
            this.label18.Text = "Xoff character";
            // 
            // label19
            // 
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.Location = new System.Drawing.Point(16, 54);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(96, 16);
            this.label19.TabIndex = 26;
            this.label19.Text = "Xon character";
            // 
            // label20
            // 
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.Location = new System.Drawing.Point(248, 30);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(96, 16);
            this.label20.TabIndex = 24;
            this.label20.Text = "Error character";
            // 
            // outputErrorReplacement
            // 
            this.outputErrorReplacement.BackColor = System.Drawing.Color.Transparent;
            this.outputErrorReplacement.BackColorInternal = System.Drawing.Color.Transparent;
            this.outputErrorReplacement.Enabled = false;
            this.outputErrorReplacement.Location = new System.Drawing.Point(16, 30);
            this.outputErrorReplacement.Name = "outputErrorReplacement";
            this.outputErrorReplacement.Size = new System.Drawing.Size(224, 20);
            this.outputErrorReplacement.TabIndex = 23;
            this.outputErrorReplacement.Text = "Error Replacement";
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.label21);
            this.groupBox4.Controls.Add(this.outputPolingInterval);
            this.groupBox4.Controls.Add(this.outputpoling);
            this.groupBox4.Controls.Add(this.outputEOFCharacter);
            this.groupBox4.Controls.Add(this.label22);
            this.groupBox4.Controls.Add(this.outputbyByte);
            this.groupBox4.Controls.Add(this.outputHandshake);
            this.groupBox4.Controls.Add(this.label23);
            this.groupBox4.Controls.Add(this.outputparity);
            this.groupBox4.Controls.Add(this.label24);
            this.groupBox4.Controls.Add(this.outputStopBits);
            this.groupBox4.Controls.Add(this.label25);
            this.groupBox4.Controls.Add(this.outputDataBits);
            this.groupBox4.Controls.Add(this.label26);
            this.groupBox4.Controls.Add(this.outputLineSpeed);
            this.groupBox4.Controls.Add(this.label27);
            this.groupBox4.Controls.Add(this.outputPortNo);
            this.groupBox4.Controls.Add(this.label28);
            this.groupBox4.Location = new System.Drawing.Point(3, 26);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(488, 144);
            this.groupBox4.TabIndex = 30;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Required";
            // 
            // label21
            // 
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.Enabled = false;
            this.label21.Location = new System.Drawing.Point(248, 114);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(96, 16);
            this.label21.TabIndex = 36;
            this.label21.Text = "Poling interval";
            // 
            // outputPolingInterval
            // 
            this.outputPolingInterval.Enabled = false;
            this.outputPolingInterval.Location = new System.Drawing.Point(352, 112);
            this.outputPolingInterval.MaskInput = "nnnnnnnnn";
            this.outputPolingInterval.MaxValue = 5000;
            this.outputPolingInterval.MinValue = 50;
            this.outputPolingInterval.Name = "outputPolingInterval";
            this.outputPolingInterval.NullText = "0";
            this.outputPolingInterval.PromptChar = ' ';
            this.outputPolingInterval.Size = new System.Drawing.Size(120, 21);
            this.outputPolingInterval.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.outputPolingInterval.TabIndex = 35;
            this.outputPolingInterval.Value = 200;
            // 
            // outputpoling
            // 
            this.outputpoling.BackColor = System.Drawing.Color.Transparent;
            this.outputpoling.BackColorInternal = System.Drawing.Color.Transparent;
            this.outputpoling.Enabled = false;
            this.outputpoling.Location = new System.Drawing.Point(16, 112);
            this.outputpoling.Name = "outputpoling";
            this.outputpoling.Size = new System.Drawing.Size(224, 20);
            this.outputpoling.TabIndex = 34;
            this.outputpoling.Text = "Poling";
            // 
            // outputEOFCharacter
            // 
            this.outputEOFCharacter.Items.AddRange(new object[] {
            "<CR>",
            "<LF>",
            "<CR><LF>"});
            this.outputEOFCharacter.Location = new System.Drawing.Point(352, 88);
            this.outputEOFCharacter.Name = "outputEOFCharacter";
            this.outputEOFCharacter.Size = new System.Drawing.Size(121, 21);
            this.outputEOFCharacter.TabIndex = 26;
            this.outputEOFCharacter.Text = "<CR><LF>";
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.Transparent;
            this.label22.Location = new System.Drawing.Point(248, 93);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(96, 16);
            this.label22.TabIndex = 25;
            this.label22.Text = "EOF Character";
            // 
            // outputbyByte
            // 
            this.outputbyByte.BackColor = System.Drawing.Color.Transparent;
            this.outputbyByte.BackColorInternal = System.Drawing.Color.Transparent;
            this.outputbyByte.Location = new System.Drawing.Point(16, 89);
            this.outputbyByte.Name = "outputbyByte";
            this.outputbyByte.Size = new System.Drawing.Size(224, 20);
            this.outputbyByte.TabIndex = 24;
            this.outputbyByte.Text = "Receive by byte";
            // 
            // outputHandshake
            // 
            this.outputHandshake.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.outputHandshake.Items.AddRange(new object[] {
            "CtsRts",
            "DsrDtr",
            "None",
            "XonXoff"});
            this.outputHandshake.Location = new System.Drawing.Point(352, 64);
            this.outputHandshake.Name = "outputHandshake";
            this.outputHandshake.Size = new System.Drawing.Size(121, 21);
            this.outputHandshake.TabIndex = 23;
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.Transparent;
            this.label23.Location = new System.Drawing.Point(248, 72);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(96, 16);
            this.label23.TabIndex = 22;
            this.label23.Text = "Handshake";
            // 
            // outputparity
            // 
            this.outputparity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.outputparity.Items.AddRange(new object[] {
            "Even",
            "Mark",
            "None",
            "Odd",
            "Space"});
            this.outputparity.Location = new System.Drawing.Point(120, 64);
            this.outputparity.Name = "outputparity";
            this.outputparity.Size = new System.Drawing.Size(121, 21);
            this.outputparity.TabIndex = 21;
            // 
            // label24
            // 
            this.label24.BackColor = System.Drawing.Color.Transparent;
            this.label24.Location = new System.Drawing.Point(16, 72);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(96, 16);
            this.label24.TabIndex = 20;
            this.label24.Text = "Parity";
            // 
            // outputStopBits
            // 
            this.outputStopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.outputStopBits.Items.AddRange(new object[] {
            "1",
            "1.5",
            "2"});
            this.outputStopBits.Location = new System.Drawing.Point(352, 40);
            this.outputStopBits.Name = "outputStopBits";
            this.outputStopBits.Size = new System.Drawing.Size(121, 21);
            this.outputStopBits.TabIndex = 19;
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.Location = new System.Drawing.Point(248, 48);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(96, 16);
            this.label25.TabIndex = 18;
            this.label25.Text = "Stop bits";
            // 
            // outputDataBits
            // 
            this.outputDataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.outputDataBits.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8"});
            this.outputDataBits.Location = new System.Drawing.Point(120, 40);
            this.outputDataBits.Name = "outputDataBits";
            this.outputDataBits.Size = new System.Drawing.Size(121, 21);
            this.outputDataBits.TabIndex = 17;
            // 
            // label26
            // 
            this.label26.BackColor = System.Drawing.Color.Transparent;
            this.label26.Location = new System.Drawing.Point(16, 48);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(96, 16);
            this.label26.TabIndex = 16;
            this.label26.Text = "Data bits";
            // 
            // outputLineSpeed
            // 
            this.outputLineSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.outputLineSpeed.Items.AddRange(new object[] {
            "110",
            "300",
            "1200",
            "2400",
            "4800",
            "9600",
            "14400",
            "19200",
            "38400",
            "56000",
            "57600",
            "115200",
            "128000",
            "256000"});
            this.outputLineSpeed.Location = new System.Drawing.Point(352, 16);
            this.outputLineSpeed.Name = "outputLineSpeed";
            this.outputLineSpeed.Size = new System.Drawing.Size(121, 21);
            this.outputLineSpeed.TabIndex = 15;
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.Transparent;
            this.label27.Location = new System.Drawing.Point(248, 24);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(96, 16);
            this.label27.TabIndex = 14;
            this.label27.Text = "Line speed (b/s)";
            // 
            // outputPortNo
            // 
            this.outputPortNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.outputPortNo.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.outputPortNo.Location = new System.Drawing.Point(120, 16);
            this.outputPortNo.Name = "outputPortNo";
            this.outputPortNo.Size = new System.Drawing.Size(121, 21);
            this.outputPortNo.TabIndex = 13;
            // 
            // label28
            // 
            this.label28.BackColor = System.Drawing.Color.Transparent;
            this.label28.Location = new System.Drawing.Point(16, 24);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(96, 16);
            this.label28.TabIndex = 12;
            this.label28.Text = "Port number";
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.outputSocketEnabled);
            this.ultraTabPageControl6.Controls.Add(this.outputOpenPortOnFirewallCheckBox);
            this.ultraTabPageControl6.Controls.Add(this.outputProtocolComboBox);
            this.ultraTabPageControl6.Controls.Add(this.label29);
            this.ultraTabPageControl6.Controls.Add(this.label30);
            this.ultraTabPageControl6.Controls.Add(this.outputModeComboBox);
            this.ultraTabPageControl6.Controls.Add(this.label31);
            this.ultraTabPageControl6.Controls.Add(this.label32);
            this.ultraTabPageControl6.Controls.Add(this.label33);
            this.ultraTabPageControl6.Controls.Add(this.outputAddressIPTextBox);
            this.ultraTabPageControl6.Controls.Add(this.label8);
            this.ultraTabPageControl6.Controls.Add(this.outputCutClientAfterTimeoutCheckBox);
            this.ultraTabPageControl6.Controls.Add(this.outputCutClientAfterFirstFrameCheckBox);
            this.ultraTabPageControl6.Controls.Add(this.label34);
            this.ultraTabPageControl6.Controls.Add(this.label35);
            this.ultraTabPageControl6.Controls.Add(this.label36);
            this.ultraTabPageControl6.Controls.Add(this.outputPacketSizeTextBox);
            this.ultraTabPageControl6.Controls.Add(this.outputHandleIncomingDataImmidiatelyCheckBox);
            this.ultraTabPageControl6.Controls.Add(this.outputLengthTextBox);
            this.ultraTabPageControl6.Controls.Add(this.label37);
            this.ultraTabPageControl6.Controls.Add(this.outputEndOfFileCharacterTextBox);
            this.ultraTabPageControl6.Controls.Add(this.label38);
            this.ultraTabPageControl6.Controls.Add(this.outputIpPortTextBox);
            this.ultraTabPageControl6.Controls.Add(this.label39);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(508, 473);
            // 
            // outputSocketEnabled
            // 
            this.outputSocketEnabled.AutoSize = true;
            this.outputSocketEnabled.Location = new System.Drawing.Point(9, 18);
            this.outputSocketEnabled.Name = "outputSocketEnabled";
            this.outputSocketEnabled.Size = new System.Drawing.Size(65, 17);
            this.outputSocketEnabled.TabIndex = 93;
            this.outputSocketEnabled.Text = "Enabled";
            this.outputSocketEnabled.UseVisualStyleBackColor = true;
            // 
            // outputOpenPortOnFirewallCheckBox
            // 
            this.outputOpenPortOnFirewallCheckBox.AutoSize = true;
            this.outputOpenPortOnFirewallCheckBox.Location = new System.Drawing.Point(246, 154);
            this.outputOpenPortOnFirewallCheckBox.Name = "outputOpenPortOnFirewallCheckBox";
            this.outputOpenPortOnFirewallCheckBox.Size = new System.Drawing.Size(102, 17);
            this.outputOpenPortOnFirewallCheckBox.TabIndex = 92;
            this.outputOpenPortOnFirewallCheckBox.Text = "Open on firewall";
            this.outputOpenPortOnFirewallCheckBox.UseVisualStyleBackColor = true;
            // 
            // outputProtocolComboBox
            // 
            this.outputProtocolComboBox.FormattingEnabled = true;
            this.outputProtocolComboBox.Location = new System.Drawing.Point(119, 116);
            this.outputProtocolComboBox.Name = "outputProtocolComboBox";
            this.outputProtocolComboBox.Size = new System.Drawing.Size(121, 21);
            this.outputProtocolComboBox.TabIndex = 91;
            // 
            // label29
            // 
            this.label29.BackColor = System.Drawing.Color.Transparent;
            this.label29.Location = new System.Drawing.Point(12, 119);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(90, 16);
            this.label29.TabIndex = 90;
            this.label29.Text = "Protocol";
            // 
            // label30
            // 
            this.label30.BackColor = System.Drawing.Color.Transparent;
            this.label30.Location = new System.Drawing.Point(12, 84);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(90, 16);
            this.label30.TabIndex = 89;
            this.label30.Text = "Mode";
            // 
            // outputModeComboBox
            // 
            this.outputModeComboBox.FormattingEnabled = true;
            this.outputModeComboBox.Location = new System.Drawing.Point(119, 81);
            this.outputModeComboBox.Name = "outputModeComboBox";
            this.outputModeComboBox.Size = new System.Drawing.Size(121, 21);
            this.outputModeComboBox.TabIndex = 88;
            // 
            // label31
            // 
            this.label31.BackColor = System.Drawing.Color.Transparent;
            this.label31.Location = new System.Drawing.Point(9, 48);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(239, 16);
            this.label31.TabIndex = 87;
            this.label31.Text = "General";
            // 
            // label32
            // 
            this.label32.BackColor = System.Drawing.Color.Transparent;
            this.label32.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label32.Location = new System.Drawing.Point(9, 64);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(487, 1);
            this.label32.TabIndex = 86;
            // 
            // label33
            // 
            this.label33.BackColor = System.Drawing.Color.Transparent;
            this.label33.Location = new System.Drawing.Point(246, 225);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(97, 14);
            this.label33.TabIndex = 85;
            this.label33.Text = "bytes";
            // 
            // outputAddressIPTextBox
            // 
            this.outputAddressIPTextBox.Location = new System.Drawing.Point(119, 186);
            this.outputAddressIPTextBox.Name = "outputAddressIPTextBox";
            this.outputAddressIPTextBox.Size = new System.Drawing.Size(121, 21);
            this.outputAddressIPTextBox.TabIndex = 84;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(12, 191);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 16);
            this.label8.TabIndex = 83;
            this.label8.Text = "Address IP";
            // 
            // outputCutClientAfterTimeoutCheckBox
            // 
            this.outputCutClientAfterTimeoutCheckBox.AutoSize = true;
            this.outputCutClientAfterTimeoutCheckBox.Location = new System.Drawing.Point(15, 437);
            this.outputCutClientAfterTimeoutCheckBox.Name = "outputCutClientAfterTimeoutCheckBox";
            this.outputCutClientAfterTimeoutCheckBox.Size = new System.Drawing.Size(131, 17);
            this.outputCutClientAfterTimeoutCheckBox.TabIndex = 82;
            this.outputCutClientAfterTimeoutCheckBox.Text = "Cut client after timeout";
            this.outputCutClientAfterTimeoutCheckBox.UseVisualStyleBackColor = true;
            // 
            // outputCutClientAfterFirstFrameCheckBox
            // 
            this.outputCutClientAfterFirstFrameCheckBox.AutoSize = true;
            this.outputCutClientAfterFirstFrameCheckBox.Location = new System.Drawing.Point(15, 414);
            this.outputCutClientAfterFirstFrameCheckBox.Name = "outputCutClientAfterFirstFrameCheckBox";
            this.outputCutClientAfterFirstFrameCheckBox.Size = new System.Drawing.Size(142, 17);
            this.outputCutClientAfterFirstFrameCheckBox.TabIndex = 81;
            this.outputCutClientAfterFirstFrameCheckBox.Text = "Cut client after first frame";
            this.outputCutClientAfterFirstFrameCheckBox.UseVisualStyleBackColor = true;
            // 
            // label34
            // 
            this.label34.BackColor = System.Drawing.Color.Transparent;
            this.label34.Location = new System.Drawing.Point(12, 275);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(239, 16);
            this.label34.TabIndex = 80;
            this.label34.Text = "Choose the condtion to handle incoming data";
            // 
            // label35
            // 
            this.label35.BackColor = System.Drawing.Color.Transparent;
            this.label35.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label35.Location = new System.Drawing.Point(12, 291);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(487, 1);
            this.label35.TabIndex = 79;
            // 
            // label36
            // 
            this.label36.BackColor = System.Drawing.Color.Transparent;
            this.label36.Location = new System.Drawing.Point(12, 225);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(97, 14);
            this.label36.TabIndex = 78;
            this.label36.Text = "Max packet size";
            // 
            // outputPacketSizeTextBox
            // 
            this.outputPacketSizeTextBox.Location = new System.Drawing.Point(119, 221);
            this.outputPacketSizeTextBox.Name = "outputPacketSizeTextBox";
            this.outputPacketSizeTextBox.Size = new System.Drawing.Size(121, 21);
            this.outputPacketSizeTextBox.TabIndex = 77;
            this.outputPacketSizeTextBox.Text = "8000";
            // 
            // outputHandleIncomingDataImmidiatelyCheckBox
            // 
            this.outputHandleIncomingDataImmidiatelyCheckBox.AutoSize = true;
            this.outputHandleIncomingDataImmidiatelyCheckBox.Location = new System.Drawing.Point(15, 307);
            this.outputHandleIncomingDataImmidiatelyCheckBox.Name = "outputHandleIncomingDataImmidiatelyCheckBox";
            this.outputHandleIncomingDataImmidiatelyCheckBox.Size = new System.Drawing.Size(138, 17);
            this.outputHandleIncomingDataImmidiatelyCheckBox.TabIndex = 76;
            this.outputHandleIncomingDataImmidiatelyCheckBox.Text = "Handle what you\'ve got";
            this.outputHandleIncomingDataImmidiatelyCheckBox.UseVisualStyleBackColor = true;
            // 
            // outputLengthTextBox
            // 
            this.outputLengthTextBox.Location = new System.Drawing.Point(229, 370);
            this.outputLengthTextBox.Name = "outputLengthTextBox";
            this.outputLengthTextBox.Size = new System.Drawing.Size(91, 21);
            this.outputLengthTextBox.TabIndex = 75;
            this.outputLengthTextBox.Text = "8000";
            // 
            // label37
            // 
            this.label37.BackColor = System.Drawing.Color.Transparent;
            this.label37.Location = new System.Drawing.Point(12, 375);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(194, 16);
            this.label37.TabIndex = 74;
            this.label37.Text = "Received the following number of bytes";
            // 
            // outputEndOfFileCharacterTextBox
            // 
            this.outputEndOfFileCharacterTextBox.Location = new System.Drawing.Point(229, 343);
            this.outputEndOfFileCharacterTextBox.Name = "outputEndOfFileCharacterTextBox";
            this.outputEndOfFileCharacterTextBox.Size = new System.Drawing.Size(270, 21);
            this.outputEndOfFileCharacterTextBox.TabIndex = 73;
            this.outputEndOfFileCharacterTextBox.Text = "<CR><LR>";
            // 
            // label38
            // 
            this.label38.BackColor = System.Drawing.Color.Transparent;
            this.label38.Location = new System.Drawing.Point(12, 348);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(187, 16);
            this.label38.TabIndex = 72;
            this.label38.Text = "Met the following EOF chars pattern";
            // 
            // outputIpPortTextBox
            // 
            this.outputIpPortTextBox.Location = new System.Drawing.Point(119, 151);
            this.outputIpPortTextBox.Name = "outputIpPortTextBox";
            this.outputIpPortTextBox.Size = new System.Drawing.Size(121, 21);
            this.outputIpPortTextBox.TabIndex = 71;
            // 
            // label39
            // 
            this.label39.BackColor = System.Drawing.Color.Transparent;
            this.label39.Location = new System.Drawing.Point(12, 155);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(28, 16);
            this.label39.TabIndex = 70;
            this.label39.Text = "Port";
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(272, 517);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 7;
            this.CancelBtn.Text = "&Cancel";
            // 
            // OkBtn
            // 
            this.OkBtn.Location = new System.Drawing.Point(192, 517);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 6;
            this.OkBtn.Text = "&Ok";
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // ultraTabControl
            // 
            this.ultraTabControl.Controls.Add(this.ultraTabSharedControlsPage);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl5);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl6);
            this.ultraTabControl.Location = new System.Drawing.Point(12, 12);
            this.ultraTabControl.Name = "ultraTabControl";
            this.ultraTabControl.SharedControlsPage = this.ultraTabSharedControlsPage;
            this.ultraTabControl.Size = new System.Drawing.Size(512, 499);
            this.ultraTabControl.TabIndex = 5;
            ultraTab6.TabPage = this.ultraTabPageControl1;
            ultraTab6.Text = "Common";
            ultraTab7.TabPage = this.ultraTabPageControl3;
            ultraTab7.Text = "Socket";
            ultraTab8.TabPage = this.ultraTabPageControl4;
            ultraTab8.Text = "Class";
            ultraTab9.TabPage = this.ultraTabPageControl2;
            ultraTab9.Text = "Debug";
            ultraTab10.TabPage = this.ultraTabPageControl5;
            ultraTab10.Text = "Output COM";
            ultraTab11.TabPage = this.ultraTabPageControl6;
            ultraTab11.Text = "Output socket";
            this.ultraTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab6,
            ultraTab7,
            ultraTab8,
            ultraTab9,
            ultraTab10,
            ultraTab11});
            // 
            // ultraTabSharedControlsPage
            // 
            this.ultraTabSharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage.Name = "ultraTabSharedControlsPage";
            this.ultraTabSharedControlsPage.Size = new System.Drawing.Size(508, 473);
            // 
            // SocketStoredProcedureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 552);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.ultraTabControl);
            this.Name = "SocketStoredProcedureForm";
            this.Text = "SocketStoredProcedureForm";
            this.Load += new System.EventHandler(this.SocketStoredProcedureForm_Load);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nameTextBox)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._addressIPTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._packetSizeTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._lengthTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._endOfFileCharacterTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ipPortTextBox)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraTabPageControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._customNameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._thirdParamterInStoredProcedureAvailableCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._connectionStringTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._storedProcedureNameTextBox)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.ultraTabPageControl5.PerformLayout();
            this.outputOptionalGroupBox.ResumeLayout(false);
            this.outputOptionalGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputTxFlowCTS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputNullDiscard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputAbortOnError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputRecvQueueLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputErrorReplacement)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputPolingInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputpoling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputbyByte)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.ultraTabPageControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputAddressIPTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputPacketSizeTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputLengthTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputEndOfFileCharacterTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputIpPortTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl)).EndInit();
            this.ultraTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._modeSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._protocolSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputModeSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputProtocolSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton CancelBtn;
        private Infragistics.Win.Misc.UltraButton OkBtn;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _nameTextBox;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _connectionStringTextBox;
        private System.Windows.Forms.Label label13;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _storedProcedureNameTextBox;
        private System.Windows.Forms.Label label12;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _endOfFileCharacterTextBox;
        private System.Windows.Forms.Label label2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _ipPortTextBox;
        private System.Windows.Forms.Label label3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _lengthTextBox;
        private System.Windows.Forms.Label label14;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _packetSizeTextBox;
        private System.Windows.Forms.CheckBox _handleIncomingDataImmidiatelyCheckBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox _cutClientAfterFirstFrameCheckBox;
        private System.Windows.Forms.CheckBox _cutClientAfterTimeoutCheckBox;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _addressIPTextBox;
        private System.Windows.Forms.Label _ipLabel;
        private System.Windows.Forms.CheckBox _additionalDebuggingCheckBox;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.CheckBox _turnOffWorkerThreadCheckBox;
        private Infragistics.Win.Misc.UltraButton _executeSingleLoopButton;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor _thirdParamterInStoredProcedureAvailableCheckBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox _protocolComboBox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox _modeComboBox;
        private System.Windows.Forms.BindingSource _modeSource;
        private System.Windows.Forms.BindingSource _protocolComboBox_protocolSource;
        private System.Windows.Forms.BindingSource _protocolSource;
        private System.Windows.Forms.BindingSource outputModeSource;
        private System.Windows.Forms.BindingSource outputProtocolSource;
        private System.Windows.Forms.CheckBox _openPortOnFirewallCheckBox;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private System.Windows.Forms.CheckBox outputComEnabled;
        private System.Windows.Forms.GroupBox outputOptionalGroupBox;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor outputTxFlowCTS;
        private System.Windows.Forms.ComboBox outputErrorCharacter;
        private System.Windows.Forms.ComboBox outputXoffCharacter;
        private System.Windows.Forms.ComboBox outputXonCharacter;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor outputNullDiscard;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor outputAbortOnError;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor outputRecvQueueLength;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor outputErrorReplacement;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label21;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor outputPolingInterval;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor outputpoling;
        private System.Windows.Forms.ComboBox outputEOFCharacter;
        private System.Windows.Forms.Label label22;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor outputbyByte;
        private System.Windows.Forms.ComboBox outputHandshake;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox outputparity;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox outputStopBits;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox outputDataBits;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox outputLineSpeed;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox outputPortNo;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.CheckBox outputSocketEnabled;
        private System.Windows.Forms.CheckBox outputOpenPortOnFirewallCheckBox;
        private System.Windows.Forms.ComboBox outputProtocolComboBox;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ComboBox outputModeComboBox;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor outputAddressIPTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox outputCutClientAfterTimeoutCheckBox;
        private System.Windows.Forms.CheckBox outputCutClientAfterFirstFrameCheckBox;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor outputPacketSizeTextBox;
        private System.Windows.Forms.CheckBox outputHandleIncomingDataImmidiatelyCheckBox;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor outputLengthTextBox;
        private System.Windows.Forms.Label label37;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor outputEndOfFileCharacterTextBox;
        private System.Windows.Forms.Label label38;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor outputIpPortTextBox;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.CheckBox sniffingEnabledCheckBox;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _customNameTextBox;
        private System.Windows.Forms.Label label9;
    }
}
