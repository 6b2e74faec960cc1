/*
 * Extends ResultModel with one Html string field for a response.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetUrlModel : ResultModel
{
	public string Html;
}
