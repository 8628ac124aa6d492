/*
 * Holds the mutable state of one deployment run in private fields, each exposed through a plain
 * Get/Set pair with no validation or side effects. The constructor sets nothing, so every field
 * starts at its type default (null, 0 or false) until a caller assigns it. Each getter returns the
 * very reference its setter stored, so objects such as the log buffer are shared with whoever
 * passed them in.
 */
using PrineMex.Domain.Deployment;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using System;
using System.Text;
using System.Management;
using PrineMex.BL;

internal sealed class DeploymentState
{
	private DeploymentPackage _package;
	private IDB _db;
	private IScanConfig _scanConfig;
	private IDateTimeService _dateTimeService;
	/// <summary>
	/// Kept apart from _succeeded; setting an error does not clear the success flag, so callers
	/// must keep the two consistent.
	/// </summary>
	private Exception _error;
	private DeploymentLogging _logging;
	/// <summary>
	/// Any int is accepted, negatives included; it reads 0 before the first SetStep.
	/// </summary>
	private int _step;
	private bool _succeeded;
	/// <summary>
	/// Typed as object, so readers must cast it to whatever type the writer stored.
	/// </summary>
	private object _result;
	private string _message;
	private ConnectionOptions _wmiOptions;
	/// <summary>
	/// Appending through the returned builder changes the buffer for every holder of the same
	/// reference.
	/// </summary>
	private StringBuilder _logBuffer;

	public DeploymentState()
	{
	}

	public DeploymentPackage GetPackage()
	{
		return _package;
	}

	public void SetPackage(DeploymentPackage value)
	{
		_package = value;
	}

	public IDB GetDatabase()
	{
		return _db;
	}

	public void SetDatabase(IDB value)
	{
		_db = value;
	}

	public IScanConfig GetScanConfig()
	{
		return _scanConfig;
	}

	public void SetScanConfig(IScanConfig value)
	{
		_scanConfig = value;
	}

	public IDateTimeService GetDateTimeService()
	{
		return _dateTimeService;
	}

	public void SetDateTimeService(IDateTimeService value)
	{
		_dateTimeService = value;
	}

	public Exception GetError()
	{
		return _error;
	}

	public void SetError(Exception value)
	{
		_error = value;
	}

	public DeploymentLogging GetLogging()
	{
		return _logging;
	}

	public void SetLogging(DeploymentLogging value)
	{
		_logging = value;
	}

	public int GetStep()
	{
		return _step;
	}

	public void SetStep(int value)
	{
		_step = value;
	}

	public bool GetSucceeded()
	{
		return _succeeded;
	}

	public void SetSucceeded(bool value)
	{
		_succeeded = value;
	}

	public object GetResult()
	{
		return _result;
	}

	public void SetResult(object value)
	{
		_result = value;
	}

	public string GetMessage()
	{
		return _message;
	}

	public void SetMessage(string value)
	{
		_message = value;
	}

	public ConnectionOptions GetWmiOptions()
	{
		return _wmiOptions;
	}

	public void SetWmiOptions(ConnectionOptions value)
	{
		_wmiOptions = value;
	}

	public StringBuilder GetLogBuffer()
	{
		return _logBuffer;
	}

	public void SetLogBuffer(StringBuilder value)
	{
		_logBuffer = value;
	}
}
