/*
 * Task codes, the protobuf task record and a lazily created task manager. TaskManager keeps the
 * task table loaded from task.txt and the player's tasks keyed by player task id. GetAllTask sends
 * CMD_15607; the reply reaches OnReceiveServerData, which passes its list to UpdateTask.
 * UpdateTask copies texts from the table, drops claimed or expired tasks and re-sorts the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using ProtoBuf;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.LocalData;

namespace BrateLix.Scene.Task
{
	public class TaskType
	{
    	public static int DIALY = 1;  //日常
		public static int CHALLENGE = 2; //挑战
		public static int ACHIEVEMENT = 3; //成就
	}
	
	[ProtoContract]
	public class TaskVO
	{
		/// <summary>
		/// id, num and state have no ProtoMember, so they are not read from task.txt. id
		/// is the player task id and is the key of playerTaskDic.
		/// </summary>
		public int id;
		[ProtoMember(1)]
		public int task_id;//任务id
		[ProtoMember(2)]
		public int type;//类型
		[ProtoMember(3)]
		public string title;//标题
		[ProtoMember(4)]
		public string desc;//内容
		[ProtoMember(5)]
		public string award;//奖励
		[ProtoMember(6)]
		public int beforetask;//前续任务
		[ProtoMember(7)]
		public string condition;//任务完成条件
		//人物信息
		public int num;
		[ProtoMember(8)]
		public int total_num;//完成所需数量
		public int state;
	}
	
	/// <summary>
	/// Codes are ordered, so UpdateTask compares them: anything above TASK_FINISH counts as done
	/// with.
	/// </summary>
	public class TaskState
	{
		public static int TASK_NEW = 0;//新任务 
		public static int TASK_READ = 1;//未完成
		public static int TASK_FINISH = 2;//已完成
		public static int TASK_AWARD = 3;//已领取
		public static int TASK_EXPIRED = 4; //过期
	}
	
	public class TaskManager : BaseManager 
	{
		private static TaskManager _instance;
		
		public static TaskManager Instance
		{
			get 
			{
				if (null == _instance)
				{
					_instance = new TaskManager();
				}
				return _instance;
			}
			
		}
		
		/**
		 * 已接任务
		 */ 
		public Dictionary<int,TaskVO> playerTaskDic = new Dictionary<int, TaskVO>();
		
		/**
		 * 任务列表
		 */ 
		private Dictionary<int,TaskVO> _taskDic = new Dictionary<int, TaskVO>();
		/// <summary>
		/// 初始化数据
		/// </summary>
		public void InitData()
		{
			using (Stream memoryFile = LocalDataManager.Instance.LoadProtoBufFile("task.txt"))
			{
				// Replaces the table; GetTaskVO and UpdateTask read it afterwards.
				this._taskDic = Serializer.Deserialize<Dictionary<int, TaskVO>>(memoryFile);
				memoryFile.Close();
				memoryFile.Dispose();

			}
		}

		public Dictionary<int, TaskVO> TaskDic{
			get {
			return _taskDic;
			}
		}

		public TaskVO GetTaskVO(int task_id)
		{
			if (_taskDic.ContainsKey(task_id))
			{
				return _taskDic[task_id];
			}
			return null;
		}

		public void  UpdateTask(List<TaskVO> list)
		{
			foreach(TaskVO vo in list)
			{
				// Records whose task_id is not in the table are ignored.
				if(this._taskDic.ContainsKey(vo.task_id))
				{
					vo.title = this._taskDic[vo.task_id].title;
					vo.desc = this._taskDic[vo.task_id].desc;
					vo.type = this._taskDic[vo.task_id].type;
					
					// A new daily task is marked read at once. Example: a daily task in state 0
					// becomes 1 and is then added.
					if(vo.type == TaskType.DIALY && vo.state == TaskState.TASK_NEW)
					{
						vo.state = TaskState.TASK_READ; 
					}
					
					if(this.playerTaskDic.ContainsKey(vo.id))
					{
						// Known tasks in state 3 or 4 are removed; others are replaced by the new
						// record.
						if(vo.state > TaskState.TASK_FINISH)
						{
							this.playerTaskDic.Remove(vo.id);
						}
						else
						{
							this.playerTaskDic[vo.id] = vo; 
						}
					}
					else
					{
						// Unknown tasks are added only in states 0 to 2.
						if(vo.state < TaskState.TASK_AWARD)
						{
							this.playerTaskDic.Add(vo.id,vo);
						}
					}
				}
			}
			
			this.ReSetTaskOrder();
		}
		
		private void ReSetTaskOrder()
		{
			List<TaskVO> list = new List<TaskVO>();
			foreach(var item in this.playerTaskDic.Values)
			{
				list.Add(item);
			}
			
			list.Sort(SortCompare);
			
			this.playerTaskDic.Clear();
			foreach(var item in list)
			{
				this.playerTaskDic.Add(item.id,item);
			}
		}
		
		/// <summary>
		/// Higher state first; on equal state the lower player task id comes first. Example: a
		/// state 2 task sorts before a state 1 task.
		/// </summary>
		private static int SortCompare(TaskVO taskVO1, TaskVO taskVO2)
		{
			int result = 1;
			//完成的放到前面
			if (taskVO1.state > taskVO2.state) {
				result = -1;
			}
			else if(taskVO1.state == taskVO2.state){
				if(taskVO1.id < taskVO2.id){
					result = -1;
				}
			}
			return result;
		}
		
		public override void OnReceiveServerData(int cmd, BaseCommand data)
		{
			// Only CMD_15607 is handled; its data is cast to SCMD15607.
			if (cmd == NetCommand.CMD_15607)
			{
				this.UpdateTask(((SCMD15607)data).taskList);
			}
		}
		
		public void GetAllTask()
		{
			this.SendDataToServer(NetCommand.CMD_15607);
		}
		
		public void GetTaskAward(int task_id)
		{
			// Sends the request only; the local task list changes only through a later CMD_15607
			// reply.
			CCMD15608 ccmd = new CCMD15608();
			ccmd.task_id = task_id;
			this.SendDataToServer(NetCommand.CMD_15608,ccmd);
		}
		
		/// <summary>
		/// 修改任务已读状态
		/// </summary>
		/// <param name="task_ids">Task_ids.</param>
		public void ReadTask(List<int> task_ids)
		{
			CCMD15609 ccmd = new CCMD15609();
			ccmd.task_ids = task_ids;
			this.SendDataToServer(NetCommand.CMD_15609,ccmd);
		}
	}
}
