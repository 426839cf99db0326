/*
 * Loads camera tuning values from the first row of the "db_camera" spreadsheet into float
 * properties. Initialize reports the outcome as a promise, sets IsInitialized on success and logs
 * the error on failure. The backendData is only checked for null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Loading.Spreadsheets;

namespace Selrolor.Zombicide.Backend.Search
{

public class BackendCameraSettings : IBackendCameraSettings
	{
	private const String FILE_LABEL_FOR_SPREADSHEET = "db_camera";


	private const String PROPERTY_LABEL_FOR_DRAG_SPEED = "drag_speed";

	private const String PROPERTY_LABEL_FOR_MOVE_SPEED = "move_speed";

	private const String PROPERTY_LABEL_FOR_ZOOM_SPEED = "zoom_speed";

	private const String PROPERTY_LABEL_FOR_MOVE_STRENGTH = "move_strength";

	private const String PROPERTY_LABEL_FOR_MOVE_SPEED_LIMIT = "move_speed_limit";

	private const String PROPERTY_LABEL_FOR_CAMERA_DEFAULT_SIZE = "camera_default_size";

	private const String PROPERTY_LABEL_FOR_CAMERA_MIN_SIZE = "camera_min_size";

	private const String PROPERTY_LABEL_FOR_CAMERA_MAX_SIZE = "camera_max_size";


	private readonly BackendData backendData;


	public BackendCameraSettings(BackendData backendData)
		{
		this.backendData = backendData;	
		}

	
	public float DragSpeed
		{
		get;
			private set;
		}


	public float MoveSpeed
		{
		get;
			private set;
		}


	public float ZoomSpeed
		{
		get;
			private set;
		}


	public float MoveStrength
		{
		get;
			private set;
		}


	public float MoveSpeedLimit
		{
		get;
			private set;
		}


	public float CameraDefaultSize
		{
		get;
			private set;
		}


	public float CameraMinSize
		{
		get;
			private set;
		}


	public float CameraMaxSize
		{
		get;
			private set;
		}


	public bool IsInitialized
		{
		get;
			private set;
		}


	public IPromise Initialize()
		{
		IPromise initPromise = null;
		IEnumerable<IDictionary<string, object>> spreadsheet = null;

		IsInitialized = false;
		// Each step below runs only while no promise has been chosen yet, so the first failure
		// decides the result.
		if(initPromise == null && backendData == null)
			{
			initPromise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
			}

		if(initPromise == null)
			{
			try
				{
				// A load exception becomes a rejected promise instead of leaving this method.
				spreadsheet = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
				}
			catch(Exception e)
				{
				initPromise = Promise.Rejected(e);
				}
			}

		if(initPromise == null)
			{
			// If the spreadsheet is empty, First throws here outside the try, so that exception
			// leaves Initialize directly rather than as a rejected promise.
			IDictionary<string, object> dic = spreadsheet.First();
			// Each field is read as a decimal and narrowed to a float, which can lose precision.
			DragSpeed = (Single)BackendHelpers.GetDecimalSafely(dic, PROPERTY_LABEL_FOR_DRAG_SPEED).Value;
			MoveSpeed = (Single)BackendHelpers.GetDecimalSafely(dic, PROPERTY_LABEL_FOR_MOVE_SPEED).Value;
			ZoomSpeed = (Single)BackendHelpers.GetDecimalSafely(dic, PROPERTY_LABEL_FOR_ZOOM_SPEED).Value;
			MoveStrength = (Single)BackendHelpers.GetDecimalSafely(dic, PROPERTY_LABEL_FOR_MOVE_STRENGTH).Value;
			MoveSpeedLimit = (Single)BackendHelpers.GetDecimalSafely(dic, PROPERTY_LABEL_FOR_MOVE_SPEED_LIMIT).Value;
			CameraDefaultSize = (Single)BackendHelpers.GetDecimalSafely(dic, PROPERTY_LABEL_FOR_CAMERA_DEFAULT_SIZE).Value;
			CameraMinSize = (Single)BackendHelpers.GetDecimalSafely(dic, PROPERTY_LABEL_FOR_CAMERA_MIN_SIZE).Value;
			CameraMaxSize = (Single)BackendHelpers.GetDecimalSafely(dic, PROPERTY_LABEL_FOR_CAMERA_MAX_SIZE).Value;

			initPromise = Promise.Resolved();
			}
		
		// The returned promise is the original one, not this chain, so the caller's handlers
		// attach on their own while these handlers only set the flag or log.
		initPromise.Then
			(
			() =>
				{
				IsInitialized = true;
				},
			(Exception e) =>
				{
				Debug.LogError(String.Format("[DB][Camera] Loading of {0} failed with Error = {1}", this, e));
				}
			);

		return initPromise;
		}
	}

}
