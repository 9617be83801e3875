-- Schema of the suite's MariaDB databases (the MySQL path of MineVo and GalnoTor).
CREATE DATABASE IF NOT EXISTS selnorex_main CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS selnorex_user CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS selnorex_usericon CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS selnorex_msg CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS selnorex_test CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'selnorex'@'127.0.0.1' IDENTIFIED BY 'selnorex';
CREATE USER IF NOT EXISTS 'selnorex'@'localhost' IDENTIFIED BY 'selnorex';
GRANT ALL ON `selnorex\_%`.* TO 'selnorex'@'127.0.0.1';
GRANT ALL ON `selnorex\_%`.* TO 'selnorex'@'localhost';
