/*
 * Groups an order with its jobs and file ids and saves them together, in this order: the order,
 * then its files, then each job tagged with the order's id.
 */
using System.Data.SqlClient;
using GARRETEC.DB;
using System.Collections;


namespace GARRETEC.API.Entity
{
	public class Assignment
	{
		private int id;
		private Order order = new Order();
		private ArrayList jobs = new ArrayList();
		private int[] fileId;
		public Assignment()
		{	

		}

		public int Id 
		{
			get{return id;}
			set{id = value;}
		}

		public Order Order 
		{
			get{return order;}
			set{order = value;}
		}
		public ArrayList Jobs
		{
			get{return jobs;}
			set {jobs = value;}
		}

		public int[] FileId
		{
			get{return fileId;}
			set {fileId = value;}
		}

		public void Save()
		{
			order.Save();

			Framework.APIManager.SaveFiles (FileId, order.Id);

			// The foreach casts each untyped ArrayList element to Job, so any other element type
			// throws InvalidCastException.
			foreach (Job job in Jobs)
			{
				job.OrderId = order.Id;
				job.Save();
			}
			
			Id =order.Id;
		}
	}

}
