/*
 * A mutable value type that describes one thread for logging: its type, id, name, whether it is
 * alive, a status text and an optional start time. Because it is a struct, each assignment or
 * argument passes a copy, so setting a property on a copy leaves the original unchanged.
 */
namespace PrineMex.Threading;

using System;

public struct ThreadLogInfo
{
	private string type;

	private int id;

	private string name;

	private bool isAlive;

	private string status;

	private DateTime? startTime;

	public string Type
	{
		readonly get
		{
			return type;
		}
		set
		{
			type = value;
		}
	}

	public int Id
	{
		readonly get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	public string Name
	{
		readonly get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public bool IsAlive
	{
		readonly get
		{
			return isAlive;
		}
		set
		{
			isAlive = value;
		}
	}

	public string Status
	{
		readonly get
		{
			return status;
		}
		set
		{
			status = value;
		}
	}

	public DateTime? StartTime
	{
		readonly get
		{
			return startTime;
		}
		set
		{
			startTime = value;
		}
	}
}
