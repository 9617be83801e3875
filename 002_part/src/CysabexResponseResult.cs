/*
 * Holds a response as a status number, a detail string and a list of arbitrary objects, each
 * behind a read/write property over a private field.
 */
using System;
using System.Web;

public class CysabexResponseResult
{

    /// <summary>
    /// Starts as an empty list, so readers get a list unless a caller assigns null.
    /// </summary>
    private System.Collections.Generic.List<Object> _List = new System.Collections.Generic.List<object>();
    private String _detail = "";
    /// <summary>
    /// Stays -1 until ResponseStatus is set.
    /// </summary>
    private int _status = -1;


    public CysabexResponseResult()
	{

	}

    //public properties

    public System.Collections.Generic.List<Object> ResponseDataList
    {
        get
        {
            return _List;
        }

        set
        {
            _List = value;
        }
    }
    public String ResponseDetails
    {
        get
        {
            return _detail;
        }

        set
        {
            _detail = value;
        }
    }
    public int ResponseStatus
    {
        get
        {

            return _status;

        }

        set
        {
            _status = value;
        }
    }



}
