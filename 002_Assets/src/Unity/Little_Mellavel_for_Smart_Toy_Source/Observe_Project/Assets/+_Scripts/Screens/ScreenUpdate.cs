/*
 * Runs a firmware update screen as a small state machine. The user checks a hosted XML manifest,
 * downloads the matching firmware build, sends it to the toy, and then waits for the toy to
 * reconnect. _setUpdateState is the single place that changes state: it hides every middle
 * element, shows only what the new state needs, and for CHECKING, DOWNLOADING and INSTALLING also
 * starts the asynchronous work. Download results arrive as DOWNLOAD_COMPLETE events, and
 * successful ones are routed by the current state. The hosted fields are shared state: parsing
 * fills them, and the download, install and reconnect steps read them.
 */
using System;
using System.Xml;
using TMPro;
using UnityEngine;

public class ScreenUpdate : ScreenBase
{
	//************************************* ENUM *************************************

	private enum UPDATE_STATE
	{
		/// <summary>
		/// NONE is the field's default value until _buildScreen sets CURRENT_VERSION, which is also
		/// the state the Back button returns to.
		/// </summary>
		NONE,
		CURRENT_VERSION,
		/// <summary>
		/// CHECKING, DOWNLOADING and INSTALLING are the only states in which update() spins the
		/// loading icon.
		/// </summary>
		CHECKING,
		NO_UPDATES,
		UPDATE_AVAILABLE,
		DOWNLOADING,
		DOWNLOAD_FINISHED,
		INSTALLING,
		/// <summary>
		/// Entered only from _onEventToyConnectivity, when the reconnected toy reports the hosted
		/// version; the name is used as spelled.
		/// </summary>
		INTSALL_FINISHED
	}

	//************************************* PRIVATE CONST *************************************

	private const float _SPINNER_CENTER		= 0;
	/// <summary>
	/// _SPINNER_RIGHT doubles as a general 50-unit offset: it sets the spinner x while downloading
	/// or installing, the Back button inset, the percent display x, and several text and icon y
	/// positions.
	/// </summary>
	private const float _SPINNER_RIGHT		= 50;
	/// <summary>
	/// Only a manifest &lt;build&gt; entry whose id attribute equals this value is considered.
	/// </summary>
	private const string _FIRMWARE_ID		= "smart_kitchen_2016";

	//************************************* PRIVATE VARS *************************************

	private Element _tray;
	private DisplayDownloadPercent _displayDownloadPercent;
	private DisplaySendFilePercent _displaySendFilePercent;
	private TextBase _textVersion;
	private TextLocalized _textDownloadFinished;
	private TextLocalized _textImportant;
	private TextLocalized _textImportantOutline;
	private TextLocalized _textInstallingFirmware;
	private TextLocalized _textInstallingFirmwareWarning;
	private TextLocalized _textMiddle;
	private TextLocalized _textTitle;
	private TextLocalized _textUpdate;
	private TextLocalized _textUpdateSuccess;
	private SpriteElement _spriteCheck;
	private SpriteElement _spriteExclamation;
	private SpriteElement _spriteSpinner;
	private SpriteElement _spriteSuccessBackground;
	private ButtonBack _buttonBack;
	private ButtonUpdate _buttonUpdate;
	private DownloadManager _downloadManager;

	/// <summary>
	/// Written only through _setUpdateState, so every state change also refreshes visibility and
	/// button state.
	/// </summary>
	private ScreenUpdate.UPDATE_STATE _updateState;
	/// <summary>
	/// The version string reported by the toy; it is replaced by the hosted version after an
	/// install finishes and reread on each reconnect.
	/// </summary>
	private string _currentVersion;
	/// <summary>
	/// The hosted fields hold the matching manifest entry; they start empty and are cleared again
	/// once an install finishes.
	/// </summary>
	private string _hostedId;
	private string _hostedUrl;
	private string _hostedVersion;
	private string _hostedDate;
	/// <summary>
	/// Holds the downloaded firmware bytes between DOWNLOAD_FINISHED and INSTALLING; it is dropped
	/// on returning to CURRENT_VERSION and after an install.
	/// </summary>
	private byte[] _hostedFirmware;

	//************************************* CONSTRUCTORS *************************************

	public ScreenUpdate(SCREEN pId, Transform pParent) : base(pId, pParent)
	{

	}

	//************************************* PUBLIC METHODS *************************************

	protected override void _buildScreen()
	{
		// The hosted fields start as empty strings rather than null, so _hostedUrl.StartsWith in
		// _downloadFirmware can run before any manifest is parsed.
		_currentVersion	= ToyManager.instance.firemwareVersion;
		_hostedId		= string.Empty;
		_hostedUrl		= string.Empty;
		_hostedVersion	= string.Empty;
		_hostedDate		= string.Empty;

		// Attached to the screen's root GameObject; both the manifest check and the firmware fetch
		// go through this one component.
		_downloadManager = _elementManager.root.AddComponent<DownloadManager>();

		// _tray parents every middle-area element, while the Back and Update buttons are added
		// directly to the element manager.
		_tray					= _elementManager.addElement<Element>			(new Element					(ASSET.NONE, "Tray", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));

		// LEFT

		_buttonBack				= _elementManager.addElement<ButtonBack>		(new ButtonBack					(_tween, -ConstantsApp.STAGE_CENTER_X + _SPINNER_RIGHT, 220, 0));
		
		// RIGHT

		_buttonUpdate			= _elementManager.addElement<ButtonUpdate>		(new ButtonUpdate				(_tween, 0, 220, 0));

		// MIDDLE

		_displayDownloadPercent	= _tray.addElement<DisplayDownloadPercent>		(new DisplayDownloadPercent		(_tween, -_SPINNER_RIGHT, 220));
		// Both percent displays share one position; no state shows both, since CHECKING and
		// DOWNLOADING use the download display and INSTALLING uses the send-file display.
		_displaySendFilePercent	= _tray.addElement<DisplaySendFilePercent>		(new DisplaySendFilePercent		(_tween, -_SPINNER_RIGHT, 220));

		_spriteCheck			= _tray.addElement<SpriteElement>				(new SpriteElement				(ASSET.NONE, SPRITE.checkmark_icon, "Checkmark", 115, 30, 0, 0, 0, 0, 1, 0, 0, 0));
		_spriteExclamation		= _tray.addElement<SpriteElement>				(new SpriteElement				(ASSET.NONE, SPRITE.attention_icon, "Attention", -300, _SPINNER_RIGHT, 0, 0, 0, 0, 1, 0, 0, 0));
		_spriteSpinner			= _tray.addElement<SpriteElement>				(new SpriteElement				(ASSET.NONE, SPRITE.loading_icon, "LoadingIcon", 0, 220, -0.1f, 0, 0, 0, 1, 0, 0, 0));
		_spriteSuccessBackground = _tray.addElement<SpriteElement>				(new SpriteElement				(ASSET.NONE, SPRITE.success_white_bg, "SuccessBackground", 0, -15, 0, 0, 0, 0, 1, 0, 0, 0));

		_textDownloadFinished	= _tray.addElement<TextLocalized>				(new TextLocalized				("download_finished", 200, TextContainerAnchors.Middle, TextAlignmentOptions.Center, 0, 0, 0, false, 0, -115, 0, 0, 0, 0, 1, 0, 0, 0));
		_textImportant			= _tray.addElement<TextLocalized>				(new TextLocalized				("important", 250, TextContainerAnchors.Middle, TextAlignmentOptions.Left, 0, 0, 0, false, -175, -_SPINNER_RIGHT, 0, 0, 0, 0, 1, 0, 0, 0));
		_textImportantOutline	= _tray.addElement<TextLocalized>				(new TextLocalized				("important_outline", 150, TextContainerAnchors.Middle, TextAlignmentOptions.Left, 0, -10, 0, true, 0, _SPINNER_RIGHT, 0, 0, 0, 0, 1, 0, 0, 0));
		_textInstallingFirmware	= _tray.addElement<TextLocalized>				(new TextLocalized				("installing_firmware", 250, TextContainerAnchors.Middle, TextAlignmentOptions.Left, 0, 0, 0, false, -175, 10, 0, 0, 0, 0, 1, 0, 0, 0));
		_textInstallingFirmwareWarning = _tray.addElement<TextLocalized>		(new TextLocalized				("installing_firmware_warning", 150, TextContainerAnchors.Middle, TextAlignmentOptions.Left, 0, -10, 0, true, 0, _SPINNER_RIGHT, 0, 0, 0, 0, 1, 0, 0, 0));
		_textMiddle				= _tray.addElement<TextLocalized>				(new TextLocalized				("current_version", 200, TextContainerAnchors.Middle, TextAlignmentOptions.Center, 0, 0, 0, false, 0, -20, 0, 0, 0, 0, 1, 0, 0, 0));
		_textTitle				= _tray.addElement<TextLocalized>				(new TextLocalized				("firmware_update", 360, TextContainerAnchors.Middle, TextAlignmentOptions.Center, 0, 0, 0, false, 0, -200, 0, 0, 0, 0, 1, 0, 0, 0));
		_textUpdate				= _tray.addElement<TextLocalized>				(new TextLocalized				("latest_version", 200, TextContainerAnchors.Middle, TextAlignmentOptions.Center, 0, 0, 0, true, 0, 140, 0, 0, 0, 0, 1, 0, 0, 0));
		_textUpdateSuccess		= _tray.addElement<TextLocalized>				(new TextLocalized				("update_success", 280, TextContainerAnchors.Middle, TextAlignmentOptions.Center, 0, 0, 0, false, 0, -80, 0, 0, 0, 0, 1, 0, 0, 0));
		// A plain TextBase is used here because it shows the raw version string rather than a
		// localization key; its initial text is replaced in every state that shows it.
		_textVersion			= _tray.addElement<TextBase>					(new TextBase("1.0.0", 600, TextContainerAnchors.Middle, TextAlignmentOptions.Right, 0, 0, 0, false,
																				  FONT.Cocogoose, "TextBase", 25, 30,
																				  0, 0, 0, 0, 1, 0, 0, 0));

		// Widths and word wrapping are set after construction; only the title and the success text
		// wrap.
		_textTitle.enableWordWrapping = true;
		_textUpdateSuccess.enableWordWrapping = true;

		_textImportantOutline.width = 450;
		_textInstallingFirmwareWarning.width = 450;
		_textUpdateSuccess.width = 300;
		_textUpdate.width = 500;
		_textTitle.width = 800;
		_textTitle.fontMaterial = Resources.Load("Fonts & Materials/Cocogoose SDF padding orange", typeof(Material)) as Material;
		_textUpdateSuccess.fontMaterial = Resources.Load("Fonts & Materials/Cocogoose SDF padding orange", typeof(Material)) as Material;

		// The two red warning texts use byte-style channel values through setColorInt; the other
		// texts are set to black through setColor.
		_textImportant.setColorInt(252, 86, 90, 255);
		_textInstallingFirmware.setColorInt(252, 86, 90, 255);

		_textInstallingFirmwareWarning.setColor(0, 0, 0, 1);
		_textDownloadFinished.setColor(0, 0, 0, 1);

		_textImportantOutline.setColor(0, 0, 0, 1);
		_textMiddle.setColor(0, 0, 0, 1);
		_textUpdate.setColor(0, 0, 0, 1);
		_textVersion.setColor(0, 0, 0, 1);

		// Click listeners are added once here; each handler also checks _isOnTop and the OPEN
		// state before acting.
		_buttonBack.dispatcher.addEventListener(EVENT.CLICK, _handleButtonBackClick);
		_buttonUpdate.dispatcher.addEventListener(EVENT.CLICK, _handleButtonUpdateClick);

		// Must come after every element exists, because _setUpdateState toggles the visibility of
		// all of them.
		_setUpdateState(ScreenUpdate.UPDATE_STATE.CURRENT_VERSION);

		_elementManager.update(0);
	}

	public override void dispose()
	{
		base.dispose();

		_tray					= null;
		_downloadManager		= null;
		_hostedFirmware			= null;

		_buttonBack				= null;
		_buttonUpdate			= null;

		_spriteCheck			= null;
		_spriteExclamation		= null;
		_spriteSpinner			= null;
		_spriteSuccessBackground= null;

		_textDownloadFinished	= null;
		_textImportant			= null;
		_textImportantOutline	= null;
		_textInstallingFirmware = null;
		_textInstallingFirmwareWarning = null;
		_textMiddle				= null;
		_textTitle				= null;
		_textUpdate				= null;
		_textUpdateSuccess		= null;
		_textVersion			= null;
	}

	protected override void _addEventListeners()
	{
		base._addEventListeners();

		// These events come from the shared SoltaRa dispatcher, so the screen hears them only
		// between _addEventListeners and _removeEventListeners.
		SoltaRa.instance.dispatcher.addEventListener(EVENT.DOWNLOAD_COMPLETE, _onEventDownloadComplete);
		SoltaRa.instance.dispatcher.addEventListener(EVENT.TOY_CONNECTIVITY, _onEventToyConnectivity);
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();

		SoltaRa.instance.dispatcher.removeEventListener(EVENT.DOWNLOAD_COMPLETE, _onEventDownloadComplete);
		SoltaRa.instance.dispatcher.removeEventListener(EVENT.TOY_CONNECTIVITY, _onEventToyConnectivity);
	}

	public override void update(float dt)
	{
		// Only the three waiting states do per-frame work; base.update runs every frame
		// regardless.
		switch (_updateState)
		{
			case UPDATE_STATE.CHECKING: 	_updateChecking(dt); 	break;
			case UPDATE_STATE.DOWNLOADING:	_updateDownloading(dt);	break;
			case UPDATE_STATE.INSTALLING:	_updateInstalling(dt);	break;

			default: break;
		}

		base.update(dt);
	}

	private void _updateChecking(float dt)
	{
		// Turns by 100 per second of elapsed time, e.g. a dt of 0.02 adds 2 to the rotation.
		_spriteSpinner.rotation += 100 * dt;
	}

	private void _updateDownloading(float dt)
	{
		_spriteSpinner.rotation += 100 * dt;
	}

	private void _updateInstalling(float dt)
	{
		_spriteSpinner.rotation += 100 * dt;
	}

	private void _setUpdateState(ScreenUpdate.UPDATE_STATE updateState)
	{
		_updateState = updateState;

		// Everything is hidden first, so each case lists only what it shows and nothing from the
		// previous state stays visible.
		_resetElementVisibility();

		// Need to turn on any assets that need to be turned on
		// in addition to adding a few things based on the update state

		switch (_updateState)
		{
			case UPDATE_STATE.CURRENT_VERSION:

				ConstantsEvent.changeMenuBackgroundColor(ScreenMenuBackground.MENU_BACKGROUND_COLOR.PLAIN_BLUE);

				// Clearing the firmware here means that pressing Back at DOWNLOAD_FINISHED
				// discards the downloaded file, so installing again needs a fresh download.
				_hostedFirmware					= null;

				_textMiddle.visible				= true;
				_textTitle.visible				= true;
				_textVersion.visible			= true;
				// Texts on TextLocalized elements are localization keys, the same ones passed to
				// their constructors.
				_textMiddle.text				= "current_version";

				_textTitle.text 				= "firmware_update";

				_textVersion.text				= _currentVersion;

				// The version is centred here, but it is shifted left to -50 in the states that
				// show the checkmark beside it.
				_textVersion.x					= 0;
				_textVersion.alignment			= TextAlignmentOptions.Center;

				_buttonUpdate.setState(ButtonUpdate.STATE.CHECK);

				break;

			case UPDATE_STATE.CHECKING:

				ConstantsEvent.changeMenuBackgroundColor(ScreenMenuBackground.MENU_BACKGROUND_COLOR.PLAIN_BLUE);

				_displayDownloadPercent.visible	= true;
				_spriteSpinner.visible			= true;
				_textMiddle.visible				= true;
				_textTitle.visible				= true;
				_textVersion.visible			= true;

				// The spinner is centred while checking and moved to _SPINNER_RIGHT while
				// downloading or installing, where the percent displays sit at -_SPINNER_RIGHT.
				_spriteSpinner.x				= 0;

				_textMiddle.text				= "current_version";

				_textTitle.text 				= "firmware_update";

				_textVersion.text				= _currentVersion;

				_textVersion.x					= 0;
				_textVersion.alignment			= TextAlignmentOptions.Center;

				_buttonUpdate.setState(ButtonUpdate.STATE.CHECKING);

				// The manifest request starts only after the state is CHECKING, so _handleDownload
				// parses its response as the manifest.
				_checkInformation();

				break;

			case UPDATE_STATE.NO_UPDATES:

				ConstantsEvent.changeMenuBackgroundColor(ScreenMenuBackground.MENU_BACKGROUND_COLOR.PLAIN_BLUE);

				_spriteCheck.visible			= true;
				_textMiddle.visible				= true;
				_textTitle.visible				= true;
				_textUpdate.visible				= true;
				_textVersion.visible			= true;

				_textMiddle.text				= "current_version";

				_textTitle.text 				= "firmware_update";

				_textVersion.text				= _currentVersion;

				_textVersion.x					= -50;
				_textVersion.alignment			= TextAlignmentOptions.Left;

				// _textUpdate switches between localized keys and a raw string, so doLocalization
				// is set before text in every state that uses it.
				_textUpdate.doLocalization		= true;
				_textUpdate.text				= "latest_version";

				_buttonUpdate.setState(ButtonUpdate.STATE.NO_UPDATES);

				break;

			case UPDATE_STATE.UPDATE_AVAILABLE:

				ConstantsEvent.changeMenuBackgroundColor(ScreenMenuBackground.MENU_BACKGROUND_COLOR.PLAIN_BLUE);

				_textMiddle.visible				= true;
				_textTitle.visible				= true;
				_textUpdate.visible				= true;
				_textVersion.visible			= true;

				_textMiddle.text				= "current_version";

				_textTitle.text 				= "firmware_update";

				_textVersion.text				= _currentVersion;

				_textVersion.x					= 0;
				_textVersion.alignment			= TextAlignmentOptions.Center;

				// The localized update_available template has its <v> token replaced by the hosted
				// version, e.g. "Version <v> available" with 1.2.0 becomes "Version 1.2.0
				// available"; localization is then turned off so the built string is shown as it
				// is, and the entry's scale is applied.
				WMLocalizationData updateData	= SoltaRa.instance.localization.getLocalizationData("update_available");
				string availUpdateString		= updateData.data;
				string hostedVersionString		= _hostedVersion;

				availUpdateString				= availUpdateString.Replace("<v>", hostedVersionString);

				_textUpdate.doLocalization		= false;
				_textUpdate.scale				= updateData.scale;
				_textUpdate.text				= availUpdateString;

				_buttonUpdate.setState(ButtonUpdate.STATE.DOWNLOAD_FIRMWARE);

				break;

			case UPDATE_STATE.DOWNLOADING:

				ConstantsEvent.changeMenuBackgroundColor(ScreenMenuBackground.MENU_BACKGROUND_COLOR.PLAIN_BLUE);

				_displayDownloadPercent.visible	= true;
				_spriteSpinner.visible			= true;
				_textTitle.visible				= true;
				_textUpdate.visible				= true;

				_spriteSpinner.x				= _SPINNER_RIGHT;

				_textTitle.text 				= "firmware_update";

				_textUpdate.doLocalization		= true;
				_textUpdate.text				= "downloading_update";

				_buttonUpdate.setState(ButtonUpdate.STATE.DOWNLOADING);

				// Started after the state becomes DOWNLOADING, so _handleDownload stores the
				// response bytes as firmware.
				_downloadFirmware();

				break;

			case UPDATE_STATE.DOWNLOAD_FINISHED:

				// The two install-related states use the green background; every other state uses
				// plain blue.
				ConstantsEvent.changeMenuBackgroundColor(ScreenMenuBackground.MENU_BACKGROUND_COLOR.PLAIN_GREEN);

				_spriteExclamation.visible		= true;
				_textDownloadFinished.visible	= true;
				_textImportant.visible			= true;
				_textImportantOutline.visible	= true;
				_textTitle.visible				= true;

				_textDownloadFinished.text		= "download_finished";
				_textImportant.text				= "important";
				_textImportantOutline.text		= "important_outline";
				_textTitle.text 				= "firmware_update";

				_buttonUpdate.setState(ButtonUpdate.STATE.INSTALL_NOW);

				break;

			case UPDATE_STATE.INSTALLING:

				ConstantsEvent.changeMenuBackgroundColor(ScreenMenuBackground.MENU_BACKGROUND_COLOR.PLAIN_GREEN);

				_displaySendFilePercent.visible	= true;
				_spriteExclamation.visible		= true;
				_spriteSpinner.visible			= true;
				_textInstallingFirmware.visible	= true;
				_textInstallingFirmwareWarning.visible	= true;
				_textTitle.visible				= true;
				_textUpdate.visible				= true;

				_spriteSpinner.x				= _SPINNER_RIGHT;

				_textInstallingFirmware.text	= "installing_firmware";
				_textInstallingFirmwareWarning.text = "installing_firmware_warning";
				_textTitle.text 				= "firmware_update";

				_textUpdate.doLocalization		= true;
				_textUpdate.text				= "installing_wait";

				// The firmware is sent as soon as INSTALLING is entered, and the shared send-file
				// percent value is then set to 0; completion is detected only through the
				// TOY_CONNECTIVITY event.
				ToyManager.instance.sendFile(_hostedFirmware);
				SoltaRa.instance.setInt(CLOUD.INT_PERCENT_SEND_FILE, 0);

				_buttonUpdate.setState(ButtonUpdate.STATE.INSTALLING);

				break;

			case UPDATE_STATE.INTSALL_FINISHED:

				ConstantsEvent.changeMenuBackgroundColor(ScreenMenuBackground.MENU_BACKGROUND_COLOR.PLAIN_BLUE);

				// The hosted version becomes the current version before the hosted fields are
				// cleared; reversing the order would lose it.
				_currentVersion					= _hostedVersion;

				_hostedVersion					= string.Empty;
				_hostedId						= string.Empty;
				_hostedUrl						= string.Empty;
				_hostedDate						= string.Empty;
				_hostedFirmware					= null;

				_spriteCheck.visible			= true;
				_spriteSuccessBackground.visible = true;
				_textMiddle.visible				= true;
				_textTitle.visible				= true;
				_textUpdateSuccess.visible		= true;
				_textVersion.visible			= true;

				_textMiddle.text				= "current_version";

				_textTitle.text 				= "firmware_update";

				_textUpdateSuccess.text 		= "update_success";

				_textVersion.text				= _currentVersion;

				_textVersion.x					= -50;
				_textVersion.alignment			= TextAlignmentOptions.Left;

				_buttonUpdate.setState(ButtonUpdate.STATE.OK);

				break;
		}
	}

	//************************************* OPEN/CLOSE *************************************

	protected override void _openScreen()
	{
		// Opening and closing have no transition and complete immediately.
		_onScreenInComplete();
	}

	private void _onScreenInComplete()
	{
		_onOpenComplete();
	}

	protected override void _closeScreen()
	{
		_onCloseComplete();
	}

	protected override void _onCloseComplete(params object[] parameters)
	{
		base._onCloseComplete(parameters);
	}

	//************************************* INPUT EVENTS *************************************

	protected override void _handleInputEvent(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer)
	{
		// Input is ignored unless this screen is on top and fully open.
		if (!_isOnTop)
		{
			return;
		}

		// Want our code to run pre any event system

		if (_state != SCREEN_STATE.OPEN)
		{
			return;
		}

		// Handled before the base class sees the input; only ESC is routed, to
		// _resolveInputPhaseEscape.
		_resolveInput(inputType, inputPhase);

		base._handleInputEvent(inputType, inputPhase, pointer);
	}

	private void _resolveInput(INPUT_TYPE inputType, INPUT_PHASE inputPhase)
	{
		switch (inputType)
		{
			case INPUT_TYPE.ESC:	_resolveInputPhaseEscape(inputPhase);	break;
		}
	}

	//************************************* INPUT PHASES *************************************

	private void _resolveInputPhaseEscape(INPUT_PHASE inputPhase)
	{
		switch (inputPhase)
		{
			case INPUT_PHASE.BEGIN:
				break;
		}
	}

	//************************************* EVENTS *************************************

	private void _handleButtonBackClick(WMEvent wmEvent)
	{
		if (!_isOnTop)
		{
			return;
		}

		if (_state != SCREEN_STATE.OPEN)
		{
			return;
		}

		// Back closes the screen only from CURRENT_VERSION; from any other state, including during
		// a download or an install, it returns to CURRENT_VERSION and drops the held firmware.
		switch (_updateState)
		{
			case UPDATE_STATE.CURRENT_VERSION:	_doClose();											break;
			default:							_setUpdateState(ScreenUpdate.UPDATE_STATE.CURRENT_VERSION);	break;
		}
	}

	private void _handleButtonUpdateClick(WMEvent wmEvent)
	{
		if (!_isOnTop)
		{
			return;
		}

		if (_state != SCREEN_STATE.OPEN)
		{
			return;
		}

		// The Update button's action follows the state: check, close, download, install, or close;
		// clicks during CHECKING, DOWNLOADING and INSTALLING fall to the default case and do
		// nothing.
		switch (_updateState)
		{
			case UPDATE_STATE.CURRENT_VERSION:	_setUpdateState(ScreenUpdate.UPDATE_STATE.CHECKING);			break;
			case UPDATE_STATE.NO_UPDATES:		_doClose();														break;
			case UPDATE_STATE.UPDATE_AVAILABLE:	_setUpdateState(ScreenUpdate.UPDATE_STATE.DOWNLOADING);			break;
			case UPDATE_STATE.DOWNLOAD_FINISHED:	_setUpdateState(ScreenUpdate.UPDATE_STATE.INSTALLING);			break;
			case UPDATE_STATE.INTSALL_FINISHED:	_doClose();														break;
			default: break;
		}
	}

	//************************************* PRIVATE METHODS *************************************

	private void _doClose()
	{
		// Closing goes through a flow event rather than closing this screen directly.
		ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_UPDATE);
	}

	/// <summary>
	/// Hides all sixteen tray elements; the Back and Update buttons are left as they are.
	/// </summary>
	private void _resetElementVisibility()
	{
		_displayDownloadPercent.visible					= false;
		_displaySendFilePercent.visible					= false;
		_spriteCheck.visible			= false;
		_spriteExclamation.visible		= false;
		_spriteSpinner.visible			= false;
		_spriteSuccessBackground.visible = false;
		_textDownloadFinished.visible	= false;
		_textImportant.visible			= false;
		_textImportantOutline.visible	= false;
		_textInstallingFirmware.visible	= false;
		_textInstallingFirmwareWarning.visible = false;
		_textMiddle.visible				= false;
		_textTitle.visible				= false;
		_textUpdate.visible				= false;
		_textUpdateSuccess.visible		= false;
		_textVersion.visible			= false;
	}

	private void _checkInformation()
	{
		// Fetches the hosted manifest, which _handleDownload passes to _parseFirmwareInformation
		// while the state is CHECKING.
		_downloadManager.startDownload("https://www.toy-vendor.example/content/ebiz/shop/resources/firmware_update_info.xml");
	}

	private void _downloadFirmware()
	{
		if (!_hostedUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
		{
			ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_UPDATE_ERROR);
			return;
		}

		_downloadManager.startDownload(_hostedUrl);
	}

	//************************************* EVENT LISTENERS *************************************

	private void _onEventDownloadComplete(WMEvent wmEvent)
	{
		// The event carries the WWW object under the key "download"; a non-null error opens the
		// error flow whatever the current state, and otherwise the response is routed by state.
		WWW download = wmEvent.data.getObject("download") as WWW;

		if (download.error != null)
		{
			Debug.Log(download.error);

			ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_UPDATE_ERROR);
		}
		else
		{
			_handleDownload(download);
		}
	}

	private void _onEventToyConnectivity(WMEvent wmEvent)
	{
		// Only reconnects are handled: the toy's version is reread and shown, and a match with the
		// hosted version counts as a finished install, while any mismatch opens the error flow.
		bool connected = wmEvent.data.getBool("connected");

		if (connected)
		{
			_currentVersion			= ToyManager.instance.firemwareVersion;
			_textVersion.text		= _currentVersion;

			if (_currentVersion.Equals(_hostedVersion))
			{
				_setUpdateState(ScreenUpdate.UPDATE_STATE.INTSALL_FINISHED);
			}
			else
			{
				ConstantsEvent.dispatchFlowEvent(FLOW.OPEN_UPDATE_ERROR);
			}
		}
	}

	//************************************* HANDLE EVENTS *************************************

	private void _handleDownload(WWW download)
	{
		switch (_updateState)
		{
			// Manifest text is parsed while CHECKING and raw bytes are kept as firmware while
			// DOWNLOADING; a successful response in any other state is ignored.
			case UPDATE_STATE.CHECKING:		_parseFirmwareInformation(download.text);						break;

			case UPDATE_STATE.DOWNLOADING:

				_hostedFirmware	= download.bytes;
				_setUpdateState(ScreenUpdate.UPDATE_STATE.DOWNLOAD_FINISHED);

				Debug.Log(_hostedFirmware);

				break;
		}

	}

	//************************************* HANDLE URL REQUESTS *************************************

	private void _parseFirmwareInformation(string xmlString)
	{
		XmlDocument xml = new XmlDocument();
		// Setting XmlResolver to null keeps LoadXml from resolving external entities or DTDs.
		xml.XmlResolver = null;
		xml.LoadXml(xmlString);

		_parseFirmwareInformation(xml);
	}

	private void _parseFirmwareInformation(XmlDocument xml)
	{
		XmlNode buildNode			= null;
		XmlNodeList buildNodeList	= xml.SelectNodes("build");

		string firmwareId			= string.Empty;

		// The loop stops at the first build whose id equals _FIRMWARE_ID; buildNode is reset to
		// null after each non-match, so it is null after the loop only when nothing matched, which
		// is treated as no update.
		for (int i = 0; i < buildNodeList.Count; i++)
		{
			buildNode		= buildNodeList.Item(i);
			firmwareId		= buildNode.Attributes.GetNamedItem("id").InnerText;

			if (firmwareId.Equals(_FIRMWARE_ID))
			{
				break;
			}

			buildNode		= null;
		}

		if (buildNode == null)
		{
			_setUpdateState(ScreenUpdate.UPDATE_STATE.NO_UPDATES);
			return;
		}

		string firmwareUrl		= buildNode.Attributes.GetNamedItem("url").InnerText;
		string firmwareVersion	= buildNode.Attributes.GetNamedItem("version").InnerText;
		string firmwareDate		= buildNode.Attributes.GetNamedItem("date").InnerText;

		_hostedId				= firmwareId;
		_hostedUrl				= firmwareUrl;
		_hostedVersion			= firmwareVersion;
		_hostedDate				= firmwareDate;

		// System.Version compares each component as a number, e.g. current 1.9.0 against hosted
		// 1.10.0 gives a negative result and offers the update; an equal or older hosted version
		// counts as no update.
		if (new Version(_currentVersion).CompareTo(new Version(_hostedVersion)) < 0)
		{
			_setUpdateState(ScreenUpdate.UPDATE_STATE.UPDATE_AVAILABLE);
		}
		else
		{
			_setUpdateState(ScreenUpdate.UPDATE_STATE.NO_UPDATES);
		}
	}
}
